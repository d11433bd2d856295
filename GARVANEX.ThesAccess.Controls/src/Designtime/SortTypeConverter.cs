/*
 * Lets the designer write each sort order into code as a ControlSortOrder constructor call, and
 * show a whole sort list as one line of text. Text can't be converted back.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

namespace GARVANEX.ThesAccess.Controls.Designtime
{
    /// <summary>
    /// Тип-конвертер для преобразования 
    /// ICollection[ISortOrder]<-->TSortFields
    /// </summary>
    class SortTypeConverter : TypeConverter
    {
        #region Ovveride TypeConverter

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only a single ISortOrder becomes a descriptor, built from the (string,
            // SortOrderDirection) constructor with name and direction. Passing true marks it
            // complete.
            if (destinationType == typeof(InstanceDescriptor) && value is CommonComponents.ThesAccess.ISortOrder)
            {
                CommonComponents.ThesAccess.ISortOrder val2 = value as CommonComponents.ThesAccess.ISortOrder;

                Object[] argumentsArray = new Object[] { val2.PropertyName, val2.Direction };
                Type[] argumentList = new Type[] { typeof(string), typeof(CommonComponents.ThesAccess.SortOrderDirection) };

                ConstructorInfo ci = typeof(ControlSortOrder).GetConstructor(argumentList);
                return new InstanceDescriptor(ci, argumentsArray, true);
            } else if (destinationType == typeof(string) && value is ICollection<CommonComponents.ThesAccess.ISortOrder>)
            {

                string res = "";
                ICollection<CommonComponents.ThesAccess.ISortOrder> sortList = value as ICollection<CommonComponents.ThesAccess.ISortOrder>;
                if ( sortList != null )
                {
                    // Sorting a copy leaves the property's own collection in its order, while the
                    // text follows the items' comparison, the same order the sort editor shows.
                    List<CommonComponents.ThesAccess.ISortOrder> lst = new List<CommonComponents.ThesAccess.ISortOrder>(sortList);
                    lst.Sort();

                    foreach (CommonComponents.ThesAccess.ISortOrder srt in lst)
                    {
                        // Entries are joined with ', ', so two entries give 'Name ASC, Code DESC'.
                        // An empty list gives an empty string.
                        if (res.Length > 0)
                            res += ", ";
                        res += ConvertSortToString(srt);
                    }
                }
              
                return res;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return false;

            return base.CanConvertFrom(context, sourceType);
        }
        #endregion

        #region Methods

        string ConvertSortToString(CommonComponents.ThesAccess.ISortOrder sort)
        {
            // Direction prints as its enum name, so Name with ASC gives 'Name ASC'.
            return string.Format("{0} {1}", sort.PropertyName, sort.Direction);
        }
        #endregion
    }
}
