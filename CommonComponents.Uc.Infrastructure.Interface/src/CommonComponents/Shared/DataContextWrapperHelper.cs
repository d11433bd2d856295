/*
 * Adapts DataContextHelper so that every item it adds is handed to a caller-supplied function, and
 * the function's return value takes the item's place.
 */
using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// A <see cref="DataContextHelper"/> that passes every item added through it to a wrapping function first.
    /// </summary>
    [Serializable]
    public class DataContextWrapperHelper : DataContextHelper
    {
        private readonly Func<IDataContextItem, IDataContextItem> wrap;

        public DataContextWrapperHelper(IDataContext context, Func<IDataContextItem, IDataContextItem> wrap)
            : base(context)
        {
            if (wrap == null)
                throw new ArgumentNullException("wrap");
            this.wrap = wrap;
        }

        protected override IDataContextItem WrapItemOnAdd(IDataContextItem item)
        {
            return wrap(item);
        }

        protected override ITypedDataContextItem<TItem> WrapItemOnAdd<TItem>(ITypedDataContextItem<TItem> item)
        {
            // The typed overload casts the function's result, so wrap must return an object that
            // still implements ITypedDataContextItem of the same TItem, or InvalidCastException
            // follows.
            return (ITypedDataContextItem<TItem>)wrap(item);
        }
    }
}
