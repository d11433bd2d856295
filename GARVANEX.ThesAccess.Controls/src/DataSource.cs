/*
 * Wraps a fetch's items as a bindable list whose columns come from the fetch's display columns,
 * not from IDataItem's own properties. The constructor copies the items and builds one property
 * descriptor per display column, and binding code then reads that fixed set through ITypedList.
 */
using System.Collections.Generic;

using System.ComponentModel;
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess.Controls
{
    /// <summary>
    /// Класс-контейнер данных возвращаемых именновоанными фетчами с элементов управления
    /// </summary>
    public class DataSource : List<IDataItem>, ITypedList
    {
        private PropertyDescriptorCollection _dataItemProperties;


        public DataSource(IFetch<IDataItem> dataItemFetch) : base(dataItemFetch.Items)
        {
            _dataItemProperties = new PropertyDescriptorCollection(null);
            // The fetch must also implement IDisplayColumnList; if it doesn't, this cast throws
            // InvalidCastException.
            IDisplayColumnList resList = (IDisplayColumnList)dataItemFetch;
            foreach (IDisplayColumn dispColumn in resList.DisplayColumns)
            {
                _dataItemProperties.Add(Utils.CreateClassifierProperty(dispColumn));
            }
        }

        #region ITypedList Member

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return this._dataItemProperties;
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(IDataItem).Name;
        }
        #endregion

    }
}
