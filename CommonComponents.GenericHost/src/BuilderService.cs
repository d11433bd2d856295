/*
 * Wraps one Unity container behind IBuilderService and forwards build-up, teardown and resolution
 * to it. All four Resolve overloads end in Resolve(Type, string), so the parameterless forms pass
 * a null name.
 */
using System;
using Microsoft.Practices.Unity;
using CommonComponents.Shared;

namespace CommonComponents.GenericHost
{
	internal class BuilderService : IBuilderService
	{
		private IUnityContainer primaryContainer;
		internal BuilderService(IUnityContainer primaryContainer)
		{
			this.primaryContainer = primaryContainer;
		}

		public IUnityContainer PrimaryContainer
		{
			get { return primaryContainer; }
		}

		/// <summary>
		/// The container overload takes the existing object before the id, so the arguments are
		/// reordered here.
		/// </summary>
		public object BuildUp(Type typeToBuild, string idToBuild, object existing)
		{
			return primaryContainer.BuildUp(typeToBuild, existing, idToBuild);
		}

		public TTypeToBuild BuildUp<TTypeToBuild>(string idToBuild, object existing)
		{
			// The cast to TTypeToBuild runs before the container is called.
			return primaryContainer.BuildUp((TTypeToBuild)existing, idToBuild);
		}

		public TItem TearDown<TItem>(TItem item)
		{
			primaryContainer.Teardown(item);
			// Returns the same item that was passed in, after teardown.
			return item;
		}

		public T Resolve<T>()
		{
			return (T)Resolve(typeof(T));
		}

		public T Resolve<T>(string name)
		{
			return (T)Resolve(typeof(T), name);
		}

		public object Resolve(Type t)
		{
			return Resolve(t, null);
		}

		public object Resolve(Type t, string name)
		{
			return primaryContainer.Resolve(t, name);
		}
	}
}
