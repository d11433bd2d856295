/*
 * Type converter that lets the design-time serializer and property grid handle thesaurus filters.
 * For code serialization, ConvertTo turns one IFilter into an InstanceDescriptor. The descriptor
 * names a three-argument constructor (property name, condition, value) on the filter's own runtime
 * type. For display, a collection of filters is joined into one line. ConvertFilterToString
 * renders each filter as Name<type> operator value, and the filters are separated by " & ".
 * Conversion from text is declined, so that line is never parsed back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CommonComponents.ThesAccess;
using System.Reflection;
using System.Collections;
using System.Globalization;

namespace GARVANEX.ThesAccess.Controls.Designtime {
    internal class FilterTypeConverter : TypeConverter {
        #region Methods
        /// <summary>
        /// Accepts two targets: InstanceDescriptor for design-time code generation and string for
        /// display. Any other target goes to the base converter.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
                return true;
            }
            if (destinationType == typeof(string)) {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
                if (value is IFilter) {
                    IFilter filter = (IFilter)value;

                    // Types and values are filled in constructor order, so the lookup below looks
                    // for a constructor taking (string, ConditionType, value).
                    object[] parameters = new object[3];
                    Type[] types = new Type[3];

                    // PropertyName
                    types[0] = typeof(string);
                    parameters[0] = filter.PropertyName;

                    // Condition
                    types[1] = typeof(ConditionType);
                    parameters[1] = filter.Condition;

                    // Value
                    object val = null;
                    // For InValues the stored value is read as a sequence. For every other
                    // condition it is read as the filter's declared ValueType.
                    if (ConditionType.InValues == filter.Condition) {
                        val = GARVANEX.ThesAccess.Utils.GetFilterValue<IEnumerable>(filter);
                    }
                    else {
                        val = GARVANEX.ThesAccess.Utils.GetFilterValue(filter.ValueType, filter);
                    }
                    // The runtime type of the value, not the declared one, selects the
                    // constructor. For InValues this is the concrete collection type, such as an
                    // int[].
                    types[2] = val.GetType();
                    parameters[2] = val;

                    // GetConstructor with a type array searches public instance constructors of
                    // the concrete filter class, so that class must expose one matching these
                    // three argument types.
                    ConstructorInfo ctorInfo = value.GetType().GetConstructor(types);

                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctorInfo, parameters);
                }
            }
            else if (destinationType == typeof(string)) {
                // Only a collection of filters is rendered as text. A single IFilter falls through
                // to the base converter.
                if (value is ICollection<IFilter>) {
                    string res = string.Empty;
                    ICollection<IFilter> filters = (ICollection<IFilter>)value;

                    
                    if (filters != null) {
                        foreach (IFilter filter in filters) {
                            // The separator goes only between items, so an empty collection yields
                            // an empty string.
                            if (res.Length > 0) {
                                res += " & ";
                            }
                            res += ConvertFilterToString(filter);
                        }
                    }

                    return res;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                // Text input is refused here, before the base converter gets a chance to accept
                // it.
                return false;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Builds PropertyName&lt;type&gt; op value. The op part comes from ConvertToSqlOperator
        /// and the type part from ConvertTypeNameToANSI. The value part follows FormatFilterValue,
        /// so strings and dates appear in double quotes.
        /// </summary>
        private string ConvertFilterToString(IFilter filter) {
            string strVal = string.Empty;
            switch (filter.Condition) {
                // Null tests have no operand, so only the name, the type and the operator are
                // written.
                case ConditionType.NullVal:
                case ConditionType.NotNullVal:
                    strVal = String.Format("{0}<{1}> {2}",
                        filter.PropertyName, Utils.ConvertTypeNameToANSI(filter.ValueType), GARVANEX.ThesAccess.Utils.ConvertToSqlOperator(filter.Condition)
                    );
                    break;
                case ConditionType.InValues:
                    string tVal = string.Empty;
                    string valType = string.Empty;
                    IEnumerable values = GARVANEX.ThesAccess.Utils.GetFilterValue<IEnumerable>(filter);
                    foreach (object o in values) {
                        // The element type name is taken from the first item and used to format
                        // every item and to label the type. With no items the value part is just
                        // "()".
                        if (valType.Length == 0) {
                            valType = o.GetType().Name;
                        }
                        if (tVal.Length > 0) {
                            tVal += ", ";
                        }
                        tVal += Controls.Utils.FormatFilterValue(o, valType);
                    }
                    // Formatted items are joined with ", " and wrapped in parentheses after the
                    // operator.
                    tVal = string.Format("({0})", tVal);
                    strVal = String.Format("{0}<{1}> {2} {3}",
                        filter.PropertyName, Utils.ConvertTypeNameToANSI(valType), GARVANEX.ThesAccess.Utils.ConvertToSqlOperator(filter.Condition), tVal
                    );
                    break;
                default:
                    string val = Utils.FormatFilterValue(GARVANEX.ThesAccess.Utils.GetFilterValue(filter.ValueType, filter), filter.ValueType);
                    strVal = String.Format("{0}<{1}> {2} {3}",
                        filter.PropertyName, Utils.ConvertTypeNameToANSI(filter.ValueType), GARVANEX.ThesAccess.Utils.ConvertToSqlOperator(filter.Condition), val
                    );
                    break;
            }

            return strVal;
        }
        #endregion
    }
}
