/*
 * Places a restricting view in front of an IDataContext. Reads pass through, while each change
 * first calls Guard with the matching options flag, which throws ReadOnlyException when the flag
 * is off. Items leave the view through Expose, so unless CanChangeItemValue is set, callers get
 * each item's ReadOnly form. Dispose only drops the reference to the inner context, after which
 * every member that goes through the Context property throws ObjectDisposedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
    /// <summary>
    /// A view of an <see cref="IDataContext"/> that allows only the changes its
    /// <see cref="DataContextRoWrapperOptions"/> grant; the others throw <see cref="ReadOnlyException"/>.
    /// Unless item values may be changed, items are handed out as their read-only views.
    /// </summary>
    [Serializable]
    public sealed class DataContextRoWrapper : IDataContext, IDisposable
    {
        /// <summary>
        /// Not readonly because Dispose sets it to null; null is the disposed state.
        /// </summary>
        private IDataContext context;
        private readonly DataContextRoWrapperOptions options;

        public DataContextRoWrapper(IDataContext context, DataContextRoWrapperOptions options)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            this.context = context;
            this.options = options;
        }

        private IDataContext Context
        {
            get
            {
                if (context == null)
                    throw new ObjectDisposedException(GetType().Name);
                return context;
            }
        }

        private static void Guard(bool allowed, string operation)
        {
            if (!allowed)
                throw new ReadOnlyException("The data context does not allow {0}.", operation);
        }

        private IDataContextItem Expose(IDataContextItem item)
        {
            // Null passes through, so a failed TryGetItem still hands back null.
            return item == null || options.CanChangeItemValue ? item : item.ReadOnly;
        }

        public string Name
        {
            get { return Context.Name; }
        }

        public bool HideParentContext
        {
            get { return Context.HideParentContext; }
        }

        public IDataContext ParentContext
        {
            get { return Context.ParentContext; }
        }

        public IDataContext CreateChildContext(string name)
        {
            // Guard runs before Context is read, so a forbidden change on a disposed view throws
            // ReadOnlyException rather than ObjectDisposedException.
            Guard(options.CanCreateChildContext, "CreateChildContext");
            return Context.CreateChildContext(name);
        }

        public IDataContext CreateChildContext(string name, bool hideParentContext)
        {
            Guard(options.CanCreateChildContext, "CreateChildContext");
            // The child is returned as the inner context gives it, without this view's
            // restrictions.
            return Context.CreateChildContext(name, hideParentContext);
        }

        public int Count
        {
            get { return Context.Count; }
        }

        public void Clear()
        {
            Guard(options.CanClear, "Clear");
            Context.Clear();
        }

        public bool IsReadOnly
        {
            // Derived from the options: true only when adding, removing and clearing are all
            // forbidden, and CanCreateChildContext and CanChangeItemValue do not affect it.
            // Example: with only CanAddItem set it is false.
            get { return !(options.CanAddItem || options.CanRemoveItem || options.CanClear); }
        }

        public void Add(IDataContextItem item)
        {
            Guard(options.CanAddItem, "Add");
            Context.Add(item);
        }

        public bool Remove(IDataContextItem item)
        {
            Guard(options.CanRemoveItem, "Remove");
            return Context.Remove(item);
        }

        public bool Remove(string name)
        {
            Guard(options.CanRemoveItem, "Remove");
            return Context.Remove(name);
        }

        public bool Contains(string name)
        {
            return Context.Contains(name);
        }

        public bool Contains(string name, bool localOnly)
        {
            return Context.Contains(name, localOnly);
        }

        public bool Contains(IDataContextItem item, bool localOnly)
        {
            return Context.Contains(item, localOnly);
        }

        public IDataContextItem GetItem(string name)
        {
            return Expose(Context.GetItem(name));
        }

        public IDataContextItem GetItem(string name, bool localOnly)
        {
            return Expose(Context.GetItem(name, localOnly));
        }

        public bool TryGetItem(string name, out IDataContextItem item)
        {
            return TryGetItem(name, false, out item);
        }

        public bool TryGetItem(string name, bool localOnly, out IDataContextItem item)
        {
            bool result = Context.TryGetItem(name, localOnly, out item);
            item = Expose(item);
            return result;
        }

        /// <summary>
        /// A read-only copy of the items.
        /// </summary>
        public ICollection<IDataContextItem> Collection
        {
            // Built by enumerating this view, so its items are already exposed, and later changes
            // to the inner context do not show in the returned list.
            get { return new List<IDataContextItem>(this).AsReadOnly(); }
        }

        public bool IsDisposed
        {
            // Reads the field rather than Context, so it answers after Dispose without throwing.
            get { return context == null || context.IsDisposed; }
        }

        public IEnumerator<IDataContextItem> GetEnumerator()
        {
            // Being an iterator, this checks for disposal on the first MoveNext, not when
            // GetEnumerator is called.
            foreach (IDataContextItem item in Context)
            {
                yield return Expose(item);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Detaches the view; the wrapped context stays as it is.
        /// </summary>
        public void Dispose()
        {
            context = null;
        }
    }
}
