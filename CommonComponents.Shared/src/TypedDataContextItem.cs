/*
 * Stores one named value and hands out read-only views of it. A view made by the private
 * constructor keeps a reference to its source and forwards every read to it. All writes, through
 * the typed or the untyped property, pass GuardReadOnly first.
 */
using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// A named value of type <typeparamref name="TItem"/>. A read-only item refuses every write with
    /// <see cref="ReadOnlyException"/>; <see cref="TypedReadOnly"/> gives a read-only view that
    /// shows the current value of the item it was taken from.
    /// </summary>
    [Serializable]
    public class TypedDataContextItem<TItem> : ITypedDataContextItem<TItem>
    {
        private readonly string name;
        private readonly bool readOnly;
        /// <summary>
        /// Set only in views; when it is present, reads come from the source instead of the local
        /// value field.
        /// </summary>
        private readonly TypedDataContextItem<TItem> source;
        private TItem value;

        public TypedDataContextItem(string name)
            : this(name, default(TItem), false)
        {
        }

        public TypedDataContextItem(string name, TItem value)
            : this(name, value, false)
        {
        }

        public TypedDataContextItem(string name, TItem value, bool readOnly)
        {
            // Both null and empty names are refused.
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            this.name = name;
            this.value = value;
            this.readOnly = readOnly;
        }

        private TypedDataContextItem(TypedDataContextItem<TItem> source)
        {
            this.name = source.name;
            this.source = source;
            this.readOnly = true;
        }

        public virtual TItem ContextItemValue
        {
            get { return source != null ? source.ContextItemValue : value; }
            set
            {
                GuardReadOnly();
                this.value = value;
            }
        }

        public ITypedDataContextItem<TItem> TypedReadOnly
        {
            // A read-only item is its own view; a writable one gets a new view on each call, and
            // every such view shows the same live value.
            get { return readOnly ? this : new TypedDataContextItem<TItem>(this); }
        }

        public string Name
        {
            get { return name; }
        }

        public Type ItemType
        {
            get { return typeof(TItem); }
        }

        public object ItemValue
        {
            get { return ContextItemValue; }
            // A value of the wrong type fails the cast with InvalidCastException before the
            // read-only check runs.
            set { ContextItemValue = (TItem)value; }
        }

        public bool IsReadOnly
        {
            get { return readOnly; }
        }

        public IDataContextItem ReadOnly
        {
            get { return TypedReadOnly; }
        }

        protected void GuardReadOnly()
        {
            if (readOnly)
                throw new ReadOnlyException("The item '{0}' is read-only.", name);
        }
    }
}
