/*
 * Wraps an existing typed context item so that each value write also reports the change. Reads,
 * the name, the type, the read-only flag and the read-only views all come straight from the
 * wrapped item, while both value setters write to it first and then call the optional change
 * handler.
 */
using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Modyfyes standart ITypedDataContextItem
    /// </summary>
    public sealed class ChangableDataContextItem<TItem> : ITypedDataContextItem<TItem>
    {
        private ITypedDataContextItem<TItem> item;
        /// <summary>
        /// May be null, in which case writes pass through with no notification.
        /// </summary>
        private Action<IDataContextItem> changedHandler;

        public ChangableDataContextItem(ITypedDataContextItem<TItem> item, Action<IDataContextItem> changedHandler)
        {
            if(item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.item = item;
            this.changedHandler = changedHandler;
        }

        #region ITypedDataContextItem<TItem> Members

        public TItem ContextItemValue
        {
            get { return item.ContextItemValue; }
            set 
            {
                // The write happens first, so if it throws the handler is not called; the handler
                // receives the wrapped item, not this wrapper.
                item.ContextItemValue = value;
                if(changedHandler != null)
                {
                    changedHandler(item);
                }
            }
        }

        public ITypedDataContextItem<TItem> TypedReadOnly
        {
            get { return item.TypedReadOnly; }
        }
        #endregion

        #region IDataContextItem Members

        public string Name
        {
            get { return item.Name; }
        }

        public Type ItemType
        {
            get { return item.ItemType; }
        }

        public object ItemValue
        {
            get 
            {
                return item.ItemValue;
            }
            set 
            {
                // Same order as the typed setter: untyped write first, then the handler with the
                // wrapped item.
                item.ItemValue = value;
                if(changedHandler != null)
                {
                    changedHandler(item);
                }
            }
        }

        public bool IsReadOnly
        {
            get { return item.IsReadOnly; }
        }

        public IDataContextItem ReadOnly
        {
            get { return item.ReadOnly; }
        }
        #endregion
    }
}
