/*
 * A serializable data context for query results. It stores its items in an inner context and
 * passes every IDataContext and enumeration member on to a wrapper built over that inner context.
 * The wrapper is set up to allow adding items and changing their values. AddResultSettings skips
 * the wrapper and writes ResultSettings straight into the inner helper under a given name.
 */
using System;
using System.Collections.Generic;

using CommonComponents.Shared;

namespace CommonComponents.Templates.Query
{
	[Serializable]
	public class QueryResultContext : IDataContext
	{
        /// <summary>
        /// Stays null here, so the context is built with no parent.
        /// </summary>
        private IDataContext parentContext = null;
        protected DataContextHelper InternalContext { get { return internalContext; } }
        private DataContextHelper internalContext;

        #region .ctor

		public QueryResultContext()
		{
            parentContext = null;
            // With no parent, the name is "Context: " plus the runtime type's full name plus
            // ".NoParent". For this class that gives "Context:
            // CommonComponents.Templates.Query.QueryResultContext.NoParent"; a subclass gets its
            // own type name instead.
            internalContext = new DataContextHelper(
                new DataContext(
                    String.Format("Context: {0}.{1}", GetType().FullName,
                    parentContext == null ? "NoParent" : parentContext.Name), parentContext, true));
			// Only the add and change-value permissions are set here; every other operation
			// follows the wrapper's defaults.
			context = new DataContextRoWrapper(internalContext,
                new DataContextRoWrapperOptions () { CanAddItem = true, CanChangeItemValue = true }
            );
		}

        #endregion

        #region Public Methods

        /// <summary>
        /// A null or empty name and null settings both throw ArgumentNullException before anything
        /// is written.
        /// </summary>
        public void AddResultSettings(string name, ResultSettings settings)
        {
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (settings == null)
                throw new ArgumentNullException("settings");
            // The value is set on whatever item the inner helper's Acquire returns for that name,
            // without going through the wrapper's permission options.
            this.InternalContext.Acquire<ResultSettings>(name).ContextItemValue = settings;
        }

        #endregion

        #region IDataContext Members

		/// <summary>
		/// All IDataContext members below forward to this wrapper, not to the inner helper.
		/// </summary>
		private DataContextRoWrapper context;

		public string Name
		{
			get { return context.Name; }
		}

		public bool HideParentContext
		{
			get { return context.HideParentContext; }
		}

		public IDataContext ParentContext
		{
			get { return context.ParentContext; }
		}

		public int Count
		{
			get { return context.Count; }
		}

		public IDataContext CreateChildContext(string name)
		{
			return context.CreateChildContext(name);
		}

		public IDataContext CreateChildContext(string name, bool hideParentContext)
		{
			return context.CreateChildContext(name, hideParentContext);
		}

		public void Add(IDataContextItem item)
		{
			context.Add(item);
		}

		public bool Remove(IDataContextItem item)
		{
			return context.Remove(item);
		}

		public bool Remove(string name)
		{
			return context.Remove(name);
		}

		public void Clear()
		{
			context.Clear();
		}

		public bool Contains(string name)
		{
			return context.Contains(name);
		}

		public bool Contains(string name, bool localOnly)
		{
			return context.Contains(name, localOnly);
		}

		public bool Contains(IDataContextItem item, bool localOnly)
		{
			return context.Contains(item, localOnly);
		}

		public IDataContextItem GetItem(string name)
		{
			return context.GetItem(name);
		}

		public IDataContextItem GetItem(string name, bool localOnly)
		{
			return context.GetItem(name, localOnly);
		}

		public bool TryGetItem(string name, out IDataContextItem item)
		{
			return context.TryGetItem(name, out item);
		}

		public bool TryGetItem(string name, bool localOnly, out IDataContextItem item)
		{
			return context.TryGetItem(name, localOnly, out item);
		}

		public bool IsReadOnly
		{
			get { return context.IsReadOnly; }
		}

		public ICollection<IDataContextItem> Collection
		{
			get { return context.Collection; }
		}

		public bool IsDisposed
		{
			get { return context.IsDisposed; }
		}

        #endregion

        #region IEnumerable<IDataContextItem> Members

        public IEnumerator<IDataContextItem> GetEnumerator()
        {
            return context.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return context.GetEnumerator();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose forwards only to the wrapper; this class disposes nothing else itself.
        /// </summary>
        public void Dispose()
        {
            context.Dispose();
        }

        #endregion
    }
}
