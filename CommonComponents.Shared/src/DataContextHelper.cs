/*
 * Wraps an IDataContext and forwards every IDataContext member to it unchanged. On top of that it
 * offers typed helpers that create, find, read and write items by name. Additions pass through an
 * overridable WrapItemOnAdd hook, so a subclass can replace the object the inner context stores.
 * Typed additions use the generic hook and then call the inner Add directly; untyped ones go
 * through Add(IDataContextItem) and the non-generic hook. The typed getters cast what they find,
 * so a stored value or item of another type throws InvalidCastException instead of giving false.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
    /// <summary>
    /// An <see cref="IDataContext"/> over another one, with typed helpers for adding and reading
    /// items. Every item added goes through <see cref="WrapItemOnAdd(IDataContextItem)"/> first.
    /// </summary>
    [Serializable]
    public class DataContextHelper : IDataContext, IDataContextContainer
    {
        /// <summary>
        /// Never null: the constructor rejects null and the readonly field cannot be reassigned.
        /// </summary>
        private readonly IDataContext context;

        public DataContextHelper(IDataContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            this.context = context;
        }

        public IDataContext InternalContext
        {
            get { return context; }
        }

        /// <summary>
        /// The base returns the item unchanged. Whatever an override returns, not the argument, is
        /// what the inner context stores.
        /// </summary>
        protected virtual IDataContextItem WrapItemOnAdd(IDataContextItem item)
        {
            return item;
        }

        /// <summary>
        /// Reached only from the typed Add&lt;TItem&gt;. Items added through Add(IDataContextItem)
        /// use the non-generic overload instead.
        /// </summary>
        protected virtual ITypedDataContextItem<TItem> WrapItemOnAdd<TItem>(ITypedDataContextItem<TItem> item)
        {
            return item;
        }

        #region Typed helpers

        public ITypedDataContextItem<TItem> Add<TItem>(string name)
        {
            return Add(name, default(TItem));
        }

        public ITypedDataContextItem<TItem> Add<TItem>(string name, TItem value)
        {
            return Add(name, value, false);
        }

        public ITypedDataContextItem<TItem> Add<TItem>(string name, TItem value, bool readOnly)
        {
            // The hook's result is both stored and returned, so the caller holds the same object
            // the context keeps.
            ITypedDataContextItem<TItem> item = WrapItemOnAdd(new TypedDataContextItem<TItem>(name, value, readOnly));
            context.Add(item);
            return item;
        }

        /// <summary>
        /// Returns the item found by <paramref name="name"/> in this context or its parents, or adds
        /// a new one holding the default value.
        /// </summary>
        public ITypedDataContextItem<TItem> Acquire<TItem>(string name)
        {
            return Acquire<TItem>(name, false);
        }

        public ITypedDataContextItem<TItem> Acquire<TItem>(string name, bool localOnly)
        {
            IDataContextItem item;
            // A found item is cast to ITypedDataContextItem<TItem>, so an item of another type
            // throws InvalidCastException instead of being replaced.
            if (context.TryGetItem(name, localOnly, out item))
                return (ITypedDataContextItem<TItem>)item;
            // When nothing is found, a new item holding default(TItem) is added to the wrapped
            // context itself through the typed Add and its generic hook.
            return Add<TItem>(name);
        }

        /// <summary>
        /// Adds an item of a type known only at run time; a null value gives the type's default.
        /// </summary>
        public IDataContextItem Add(string name, Type itemType, object value)
        {
            return Add(name, itemType, value, false);
        }

        public IDataContextItem Add(string name, Type itemType, object value, bool readOnly)
        {
            // Builds TypedDataContextItem<itemType> by reflection. A value that fits no
            // constructor of that type makes Activator throw.
            IDataContextItem item = (IDataContextItem)Activator.CreateInstance(
                typeof(TypedDataContextItem<>).MakeGenericType(itemType), name, value, readOnly);
            // Goes through Add(IDataContextItem), so the non-generic hook runs. The method returns
            // the item it built, not the hook's result.
            Add(item);
            return item;
        }

        public IDataContextItem Acquire(string name, Type itemType)
        {
            return Acquire(name, false, itemType);
        }

        public IDataContextItem Acquire(string name, bool localOnly, Type itemType)
        {
            IDataContextItem item;
            if (context.TryGetItem(name, localOnly, out item))
                return item;
            // DataContextItemFactory builds the item for itemType. As in Add above, the returned
            // item is the one built before the hook.
            item = DataContextItemFactory.CreateItem(name, itemType);
            Add(item);
            return item;
        }

        public ITypedDataContextItem<TItem> GetTypedItem<TItem>(string name)
        {
            return (ITypedDataContextItem<TItem>)context.GetItem(name);
        }

        /// <summary>
        /// False also when the item holds another type.
        /// </summary>
        public bool TryGetTypedItem<TItem>(string name, out ITypedDataContextItem<TItem> item)
        {
            IDataContextItem found;
            // Only the type test decides the result: when nothing is found, or the item is of
            // another type, item is null and the method returns false.
            context.TryGetItem(name, out found);
            item = found as ITypedDataContextItem<TItem>;
            return item != null;
        }

        public TItem GetContextItemValue<TItem>(string name)
        {
            return GetContextItemValue<TItem>(name, false);
        }

        public TItem GetContextItemValue<TItem>(string name, bool localOnly)
        {
            // The stored value is cast to TItem, so a value of another type throws
            // InvalidCastException.
            return (TItem)context.GetItem(name, localOnly).ItemValue;
        }

        public bool TryGetContextItemValue<TItem>(string name, out TItem value)
        {
            return TryGetContextItemValue(name, false, out value);
        }

        public bool TryGetContextItemValue<TItem>(string name, bool localOnly, out TItem value)
        {
            object found;
            bool result = TryGetItemValue(name, localOnly, out found);
            // Only a missing item gives false. A found value of another type makes this cast
            // throw.
            value = result ? (TItem)found : default(TItem);
            return result;
        }

        public void SetContextItemValue<TItem>(string name, TItem value)
        {
            SetContextItemValue(name, value, false);
        }

        public void SetContextItemValue<TItem>(string name, TItem value, bool localOnly)
        {
            // Changes the value of an item that GetItem finds; it never adds one, so the item must
            // exist first, e.g. via Add or Acquire.
            context.GetItem(name, localOnly).ItemValue = value;
        }

        public object GetItemValue(string name)
        {
            return context.GetItem(name).ItemValue;
        }

        public bool TryGetItemValue(string name, out object value)
        {
            return TryGetItemValue(name, false, out value);
        }

        public bool TryGetItemValue(string name, bool localOnly, out object value)
        {
            IDataContextItem item;
            bool result = context.TryGetItem(name, localOnly, out item);
            // When nothing is found, value is null whatever type the item would have held.
            value = result ? item.ItemValue : null;
            return result;
        }

        #endregion

        #region IDataContext Members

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

        public IDataContext CreateChildContext(string name)
        {
            return context.CreateChildContext(name);
        }

        public IDataContext CreateChildContext(string name, bool hideParentContext)
        {
            return context.CreateChildContext(name, hideParentContext);
        }

        public int Count
        {
            get { return context.Count; }
        }

        public void Clear()
        {
            context.Clear();
        }

        public bool IsReadOnly
        {
            get { return context.IsReadOnly; }
        }

        public void Add(IDataContextItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            // The null check comes before the hook, so WrapItemOnAdd never receives null.
            context.Add(WrapItemOnAdd(item));
        }

        public bool Remove(IDataContextItem item)
        {
            // Removal passes its argument straight through without a hook. With a wrapping
            // override, the stored object is the wrapper, not the item first given to Add.
            return context.Remove(item);
        }

        public bool Remove(string name)
        {
            return context.Remove(name);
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

        public ICollection<IDataContextItem> Collection
        {
            get { return context.Collection; }
        }

        public bool IsDisposed
        {
            get { return context.IsDisposed; }
        }

        public IEnumerator<IDataContextItem> GetEnumerator()
        {
            return context.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator reuses the generic one, so both yield the inner context's
            // items.
            return GetEnumerator();
        }

        #endregion
    }
}
