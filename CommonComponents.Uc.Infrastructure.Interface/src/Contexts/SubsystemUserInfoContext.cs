/*
 * Keeps user identification data for a subsystem, namely system name, name parts, full name,
 * position and roles, as named items in a private data context. The constructor builds the context
 * under an optional parent, keeps a wrapper for outside callers and calls the virtual Initialize
 * as its last step. Getters read values through GetContextItemValue and setters store them through
 * Acquire; the setters are protected, so only subclasses fill the data. The IDataContext members
 * are explicit and forward to the wrapper.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	/// Идентификация пользователя
	[Serializable]
	public class SubsystemUserInfoContext : IDataContext
	{
        // Конструктор обвертки сущности "Идентификация пользователя" для подсистемы.       
		public SubsystemUserInfoContext()
			: this(null, false)
		{
		}

        // Конструктор обвертки сущности "Идентификация пользователя" для подсистемы. 
		/// <param name="parentContext">Контекст-родитель для логического объединения коллекций</param>
		/// <param name="hideParentContext">Режим скрытия родительского контекста</param>
		public SubsystemUserInfoContext(IDataContext parentContext, bool hideParentContext)
		{
			// For the base type itself the name becomes "Context:
			// CommonComponents.Uc.SubsystemUserInfoContext[SubsystemUserInfoContext]"; a subclass
			// puts its own type name in the brackets.
			string contextName = string.Format("Context: CommonComponents.Uc.SubsystemUserInfoContext[{0}]", GetType().Name);
			context = new DataContextHelper(new DataContext(contextName, parentContext, hideParentContext));
			internalParentContext = parentContext;
			// Item adding stays allowed through this wrapper, which IDataContext callers reach
			// instead of the helper.
			publicContext = new DataContextRoWrapper(context, new DataContextRoWrapperOptions() { CanAddItem = true });
			// Runs after the context and wrapper exist; an override executes before any derived
			// constructor body, so it should work only with its helper argument.
			Initialize(context);
		}

		#region virtual

		protected virtual void Initialize(DataContextHelper context)
		{
		}

		#endregion


		#region Selectors

		/// <summary>
		/// Returns the constructor's parent argument, null when the parameterless constructor was
		/// used.
		/// </summary>
		protected IDataContext InternalParentContext
		{
			get { return internalParentContext; }
		}

		#endregion

		#region Props

        public string SystemName
        {
            // Each property keeps its value under a key equal to its own name; reads go through
            // GetContextItemValue and writes through Acquire on the same key.
            get { return context.GetContextItemValue<string>("SystemName"); }
            protected set { context.Acquire<string>("SystemName").ContextItemValue = value; }
        }


        public string FirtsName
        {
            get { return context.GetContextItemValue<string>("FirtsName"); }
            protected set { context.Acquire<string>("FirtsName").ContextItemValue = value; }
        }


        public string LastName
        {
            get { return context.GetContextItemValue<string>("LastName"); }
            protected set { context.Acquire<string>("LastName").ContextItemValue = value; }
        }


        public string MiddleName
        {
            get { return context.GetContextItemValue<string>("MiddleName"); }
            protected set { context.Acquire<string>("MiddleName").ContextItemValue = value; }
        }


        public string FullName
        {
            get { return context.GetContextItemValue<string>("FullName"); }
            protected set { context.Acquire<string>("FullName").ContextItemValue = value; }
        }


        public string Position
        {
            get { return context.GetContextItemValue<string>("Position"); }
            protected set { context.Acquire<string>("Position").ContextItemValue = value; }
        }


        // Роли
        public string[] Roles
        {
            // The array is passed through as stored, with no copy made here.
            get { return context.GetContextItemValue<string[]>("Roles"); }
            protected set { context.Acquire<string[]>("Roles").ContextItemValue = value; }
        }

		#endregion

		#region IDataContext

		/// <summary>
		/// Explicit implementation keeps these members off the class's public surface; each one
		/// forwards to the wrapper, so outside access follows its options.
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
			// Enumeration yields the wrapper's items.
			return publicContext.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return publicContext.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Set once in the constructor and never replaced.
		/// </summary>
		IDataContext internalParentContext;
		DataContextRoWrapper publicContext;
		DataContextHelper context;
	}
}
