/*
 * Wraps a typed data-context item so that use of its value ends once the owning context is
 * disposed. Value reads and writes and read-only views go through the guarded Item property. The
 * name, the type and the read-only flag are read from the wrapped item directly, so they stay
 * available after disposal.
 */
using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// An item of a <see cref="DcEntityCollection"/>: it passes everything to the item it wraps and
    /// refuses access once the collection's context is disposed.
    /// </summary>
    [Serializable]
    public sealed class DcEntityItem<TItem> : ITypedDataContextItem<TItem>
    {
        private readonly ITypedDataContextItem<TItem> item;
        private readonly IDataContext context;

        /// <summary>
        /// Both arguments are required; the wrapper holds no value of its own and only forwards to
        /// the item.
        /// </summary>
        public DcEntityItem(ITypedDataContextItem<TItem> item, IDataContext context)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            if (context == null)
                throw new ArgumentNullException("context");
            this.item = item;
            this.context = context;
        }

        /// <summary>
        /// Every guarded member passes through here, so after disposal they throw
        /// ObjectDisposedException carrying the context's name.
        /// </summary>
        private ITypedDataContextItem<TItem> Item
        {
            get
            {
                if (context.IsDisposed)
                    throw new ObjectDisposedException(context.Name);
                return item;
            }
        }

        public TItem ContextItemValue
        {
            get { return Item.ContextItemValue; }
            set { Item.ContextItemValue = value; }
        }

        public ITypedDataContextItem<TItem> TypedReadOnly
        {
            get { return Item.TypedReadOnly; }
        }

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
            get { return Item.ItemValue; }
            set { Item.ItemValue = value; }
        }

        public bool IsReadOnly
        {
            get { return item.IsReadOnly; }
        }

        public IDataContextItem ReadOnly
        {
            get { return Item.ReadOnly; }
        }
    }
}
