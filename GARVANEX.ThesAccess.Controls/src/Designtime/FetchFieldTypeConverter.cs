/*
 * Turns a collection of field names into one comma-separated line for the property grid, and
 * parses such a line back into a trimmed string array.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

namespace GARVANEX.ThesAccess.Controls.Designtime
{
    /// <summary>
    /// Тип-конвертер для преобразования ICollection[string]<-->string
    /// </summary>
    class FetchFieldTypeConverter : TypeConverter
    {
        /// <summary>
        /// Used both to join and to split, so field names must not contain a comma.
        /// </summary>
        const char separator = ',';

        #region Overrides of TypeConverter

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ICollection<string>)
            {
                ICollection<string> vals = value as ICollection<string>;

                StringBuilder res = new StringBuilder();

                foreach (string val in vals)
                {
                    if (res.Length > 0)
                        res.AppendFormat("{0}{1}", separator, ' ');
                    res.Append(val);
                }

                return res.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Splits, then trims: ' Name ,Code' gives Name and Code. An empty line gives one
                // empty name, and empty entries between commas are kept.
                string[] vals = (value as string).Split(separator);
                for (int i = 0; i < vals.Length; i++)
                {
                    vals[i] = vals[i].Trim();
                }
                // Returns a string[], which satisfies ICollection<string> for the reverse
                // conversion.
                return vals;
            }

            return base.ConvertFrom(context, culture, value);
        }


        #endregion

    }
}
