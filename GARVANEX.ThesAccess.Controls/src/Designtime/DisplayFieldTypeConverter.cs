/*
 * Lets the designer show display fields as text and write them into generated code. A single field
 * or a collection becomes a comma-separated list of property names, with hidden fields marked by a
 * suffix. A single field can also become an InstanceDescriptor for its four-argument constructor.
 * Conversion from text is refused, so the value can't be typed into the property grid.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

namespace GARVANEX.ThesAccess.Controls.Designtime
{
    /// <summary>
    /// Тип-конвертер для для ControlDisplayField/ICollection[ControlDisplayField]
    /// </summary>
    class DisplayFieldTypeConverter: TypeConverter
    {
        #region Overrides of TypeConverter

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor is what designer code serialization asks for; string is used for
            // the property grid display.
            if (destinationType.Equals(typeof(InstanceDescriptor)) || destinationType.Equals(typeof(string)))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType.Equals(typeof(InstanceDescriptor)))
            {
                // Only a single field gets a descriptor; any other value falls through to the base
                // converter.
                if (value is ControlDisplayField)
                    return ControlDisplayFieldToInstanceDescriptor(value as ControlDisplayField);

            } else if (destinationType.Equals(typeof(string)))
            {
                if (value is ControlDisplayField)
                    return ControlDisplayFieldToString(value as ControlDisplayField);
                else if (value is ICollection<ControlDisplayField>)
                    return ControlDisplayFieldToString(value as ICollection<ControlDisplayField>);

            }    
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType.Equals(typeof(string)))
                return false;

            return base.CanConvertFrom(context, sourceType);
        }

        #endregion

        #region Methods

        private string ControlDisplayFieldToString(ControlDisplayField fld)
        {
            if (fld == null) throw new ArgumentNullException("fld");

            // A negative width marks a hidden field: Code at width -1 shows as Code[hidden], and
            // at 0 or more it shows as just Code.
            if (fld.ColumnWidth >= 0)
                return fld.PropertyName;
            else
                return string.Format("{0}[hidden]", fld.PropertyName);
        }

        private string ControlDisplayFieldToString(ICollection<ControlDisplayField> collection)
        {
            if (collection == null) throw new ArgumentNullException("collection");

            StringBuilder sb = new StringBuilder();
            
            foreach (ControlDisplayField fld in collection)
            {
                // The separator goes before every item except the first, so Name plus a hidden
                // Code gives 'Name, Code[hidden]'. An empty collection gives an empty string.
                if (sb.Length > 0) sb.Append(", ");

                sb.Append(ControlDisplayFieldToString(fld));
            }

            return sb.ToString(); 
        }

        private InstanceDescriptor ControlDisplayFieldToInstanceDescriptor(ControlDisplayField fld)
        {
            if (fld == null) throw new ArgumentNullException("fld");

            object[] arguments = new object[] { fld.PropertyName, fld.ColumnCaption, fld.ColumnWidth, fld.ColumnCaptionSource };
            Type[] types = new Type[] { typeof(string), typeof(string), typeof(int), typeof(CaptionSource) };

            ConstructorInfo ci = typeof(ControlDisplayField).GetConstructor(types);
            // The arguments follow the constructor's parameter order. Passing true marks the
            // descriptor as complete, so no further property assignments are emitted.
            return new InstanceDescriptor(ci, arguments, true);
        }

        #endregion
    }
}
