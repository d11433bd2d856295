using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// DataContext的数据项集合
    /// </summary>
    [Serializable]
    public class DcEntityCollection : DataContextHelper
    {
        private IDataContextContainer container;

        /// <summary>
        /// 初始化<see cref="DcEntityCollection"/>类的新实例
        /// </summary>
        /// <param name="container"><see cref="IDataContextContainer"/></param>
        public DcEntityCollection(IDataContextContainer container)
            : base(new DataContext(container.GetType().FullName))
        {
            // The internal DataContext is named after the container's runtime type, not its
            // declared type.
            this.container = container;
        }

        /// <summary>
        /// 重写将<see cref="IDataContextItem"/>转换为真正要添加到集合的对象的方法
        /// </summary>
        /// <param name="item"><see cref="IDataContextItem"/></param>
        /// <returns></returns>
        protected override IDataContextItem WrapItemOnAdd(IDataContextItem item)
        {
            // The item type is known only at run time, so DcEntityItem<T> is built by reflection.
            // It must have a constructor taking the item and the DataContext.
            Type genericType = typeof(DcEntityItem<>).MakeGenericType(item.ItemType);
            IDataContextItem dcItem = (IDataContextItem)
                Activator.CreateInstance(genericType, item, InternalContext);
            return dcItem;
        }

        /// <summary>
        /// 重写将类型参数为<typeparamref name="TItemType"/>的<see cref="ITypedDataContextItem{TItemType}"/>的转换为
        /// 真正要添加到集合的对象的方法
        /// </summary>
        /// <typeparam name="TItemType">存储的数据类型</typeparam>
        /// <param name="item"><see cref="ITypedDataContextItem{TItemType}"/></param>
        /// <returns></returns>
        protected override ITypedDataContextItem<TItemType> WrapItemOnAdd<TItemType>(ITypedDataContextItem<TItemType> item)
        {
            DcEntityItem<TItemType> dcItem = new DcEntityItem<TItemType>(item, InternalContext);
            return dcItem;
        }

        /// <summary>
        /// 获取数据项<paramref name="name"/>. 如果不存在
        /// 则添加数据项<paramref name="name"/>, 初始值为<paramref name="defaultValue"/>.
        /// </summary>
        /// <typeparam name="TItem">存储的数据的类型</typeparam>
        /// <param name="name">名称</param>
        /// <param name="defaultValue">默认值 .</param>
        /// <returns>找到或创建的数据. </returns>
        public ITypedDataContextItem<TItem> Acquire<TItem>(string name, TItem defaultValue)
        {
            IDataContextItem result;
            // defaultValue is used only when adding; an existing item keeps its value.
            if (!InternalContext.TryGetItem(name, out result))
                return Add<TItem>(name, defaultValue);
            // An item stored under another type makes this cast throw InvalidCastException.
            return (ITypedDataContextItem<TItem>)result;
        }
    }

}
