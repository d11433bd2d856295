/*
 * Holds the data of a favorite navigation entry, namely its id, user note, order, image key,
 * resource name, expanded flag and nested folders, as named items in a private data context. The
 * constructor creates that context under the given parent, wraps it for outside callers and then
 * calls the virtual Initialize, where subclasses can fill items. Property setters are protected,
 * so values are changed only by subclasses, while every IDataContext member is implemented
 * explicitly by forwarding to the wrapper.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Instrumentation;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	[Serializable]
	public class NavigationNodeFavoriteInfoContext: IDataContext
	{
		public NavigationNodeFavoriteInfoContext()
			: this(null, false)
		{
		}

		public NavigationNodeFavoriteInfoContext(IDataContext parentContext, bool hideParentContext)
		{
			// The name carries the runtime type, so a subclass named MyFavorite gets "Context:
			// CommonComponents.Uc.NavigationNodeFavoriteInfoContext[MyFavorite]".
			string contextName = string.Format("Context: CommonComponents.Uc.NavigationNodeFavoriteInfoContext[{0}]", GetType().Name);
			context = new DataContextHelper(new DataContext(contextName, parentContext, hideParentContext));
			internalParentContext = parentContext;
			// Outside callers go through this wrapper, with item adding allowed, instead of
			// through the helper that the properties use.
			publicContext = new DataContextRoWrapper(context, new DataContextRoWrapperOptions() { CanAddItem = true });
			// Called last so the helper and wrapper already exist; an override runs before the
			// constructor body of a derived class, so it cannot rely on state set there.
			Initialize(context);
		}

		#region virtual

		/// <summary>
		/// Empty hook; overriding it is optional.
		/// </summary>
		protected virtual void Initialize(DataContextHelper context)
		{
		}

		#endregion


		#region Selectors

		/// <summary>
		/// The parent exactly as passed to the constructor, null for the parameterless form.
		/// </summary>
		protected IDataContext InternalParentContext
		{
			get { return internalParentContext; }
		}

		#endregion

		#region Props

		// Идентификатор избранного
		public Guid FavoriteId
		{
			get { return context.Acquire<Guid>("FavoriteId").ContextItemValue; }
			protected set { context.Acquire<Guid>("FavoriteId").ContextItemValue = value; }
		}

		// Заметка пользователя
		public string UserNotes
		{
			get { return context.Acquire<string>("UserNotes").ContextItemValue; }
			protected set { context.Acquire<string>("UserNotes").ContextItemValue = value; }
		}

		// порядок отображения
		public int OrderId
		{
			get { return context.Acquire<int>("OrderId").ContextItemValue; }
			protected set { context.Acquire<int>("OrderId").ContextItemValue = value; }
		}

		// Идентификатор картинки
		public string ImageKey
		{
			get { return context.Acquire<string>("ImageKey").ContextItemValue; }
			protected set { context.Acquire<string>("ImageKey").ContextItemValue = value; }
		}

		// Имя ресурса
		public string ResourceManagerName
		{
			get { return context.Acquire<string>("ResourceManagerName").ContextItemValue; }
			protected set { context.Acquire<string>("ResourceManagerName").ContextItemValue = value; }
		}

		// раскрыт ли папка
		public bool IsExpanded
		{
			get { return context.Acquire<bool>("IsExpanded").ContextItemValue; }
			protected set { context.Acquire<bool>("IsExpanded").ContextItemValue = value; }
		}

		// список вложенной папок 
		public IList<NavigationNodeFolderInfoContext> Folders
		{
			// Returns a new list on every read, empty when nothing is stored, so edits to the
			// result do not change the stored folders until they are assigned back through the
			// setter.
			get { return new List<NavigationNodeFolderInfoContext>((context.Acquire<IList<NavigationNodeFolderInfoContext>>("Folders").ContextItemValue ?? new List<NavigationNodeFolderInfoContext>())); }
			set 
			{
				// Null is rejected, and the given list is copied so later changes by the caller
				// are not seen here.
				if (value == null)
					throw new ArgumentNullException("value");

				context.Acquire<IList<NavigationNodeFolderInfoContext>>("Folders").ContextItemValue = new List<NavigationNodeFolderInfoContext>(value);
			}
		}

		#endregion

		#region IDataContext

		/// <summary>
		/// Every member in this region forwards to the wrapper, so outside access follows the
		/// wrapper's options rather than the helper's.
		/// </summary>
		string IDataContext.Name
		{
			get { return publicContext.Name; }
		}

		bool IDataContext.HideParentContext
		{
			get { return publicContext.HideParentContext; }
		}

		IDataContext IDataContext.ParentContext
		{
			get { return publicContext.ParentContext; }
		}

		IDataContext IDataContext.CreateChildContext(string name)
		{
			return publicContext.CreateChildContext(name);
		}

		IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext)
		{
			return publicContext.CreateChildContext(name, hideParentContext);
		}

		int IDataContext.Count
		{
			get { return publicContext.Count; }
		}

		void IDataContext.Clear()
		{
			publicContext.Clear();
		}

		bool IDataContext.IsReadOnly
		{
			get { return publicContext.IsReadOnly; }
		}

		void IDataContext.Add(IDataContextItem item)
		{
			publicContext.Add(item);
		}

		bool IDataContext.Remove(IDataContextItem item)
		{
			return publicContext.Remove(item);
		}

		bool IDataContext.Remove(string name)
		{
			return publicContext.Remove(name);
		}

		bool IDataContext.Contains(string name)
		{
			return publicContext.Contains(name);
		}

		bool IDataContext.Contains(string name, bool localOnly)
		{
			return publicContext.Contains(name, localOnly);
		}

		bool IDataContext.Contains(IDataContextItem item, bool localOnly)
		{
			return publicContext.Contains(item, localOnly);
		}

		IDataContextItem IDataContext.GetItem(string name)
		{
			return publicContext.GetItem(name);
		}

		IDataContextItem IDataContext.GetItem(string name, bool localOnly)
		{
			return publicContext.GetItem(name, localOnly);
		}

		bool IDataContext.TryGetItem(string name, out IDataContextItem item)
		{
			return publicContext.TryGetItem(name, out item);
		}

		bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item)
		{
			return publicContext.TryGetItem(name, localOnly, out item);
		}

		ICollection<IDataContextItem> IDataContext.Collection
		{
			get { return publicContext.Collection; }
		}

		bool IDataContext.IsDisposed
		{
			get { return publicContext.IsDisposed; }
		}

		#endregion

		#region IEnumerator

		IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator()
		{
			// Enumeration also goes through the wrapper.
			return publicContext.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return publicContext.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// The raw parent, the wrapper handed to IDataContext callers and the helper used by the
		/// properties are all set once in the constructor and never replaced.
		/// </summary>
		IDataContext internalParentContext;
		DataContextRoWrapper publicContext;
		DataContextHelper context;
	}
}
