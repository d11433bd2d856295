/*
 * Helpers that translate thesaurus filter values, filter definitions and column descriptions
 * between text and typed values. Each overload taking a type name first resolves it to a System
 * type with the outer-namespace converter and then delegates to its Type overload. The parsing and
 * factory methods support int, short, long, byte, string, DateTime, double, float and bool, and
 * raise InvalidOperationException for anything else. Parsing reads decimals with either separator
 * and strips one pair of surrounding quotes or parentheses through TrimEdgeChar. Formatting goes
 * the other way: it quotes strings and dates and writes decimal points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using CommonComponents.ThesAccess;
using GARVANEX.ThesAccess.Config.Service;

namespace GARVANEX.ThesAccess.Controls {
    internal static class Utils {
        /// <summary>
        /// Форматирует значение <paramref name="value"/> удобное для присвоения условию фильтра
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="valueTypeName">Тип значения в нотации TheAccess</param>
        /// <returns></returns>
        public static string FormatFilterValue(object value, string valueTypeName) {
            // The type name is resolved first, and the Type overload below decides how the value
            // is formatted.
            Type valueType = GARVANEX.ThesAccess.Utils.ConvertTypeDescriptionToTypeObject(valueTypeName);
            return FormatFilterValue(value, valueType);
        }

        public static string FormatFilterValue(object value, Type valueType) {
            // Strings and dates are wrapped in double quotes; for example, abc becomes "abc".
            if (typeof(string).Equals(valueType)) {
                return string.Format("\"{0}\"", (string)value);
            }
            else if (typeof(DateTime).Equals(valueType)) {
                // DateTime.ToString() uses the current culture. The parsers read the date back
                // with Convert.ToDateTime under the current culture as well.
                return string.Format("\"{0}\"", ((DateTime)value).ToString());
            }
            else if (typeof(double).Equals(valueType) || typeof(float).Equals(valueType)) {
                // Decimal commas become points. For example, 1.5 printed as 1,5 under a comma
                // culture is written as 1.5, a form that ConvetStringToDouble and
                // ConvetStringToFloat accept.
                return value.ToString().Replace(",", ".");
            }
            // Integers, bools and any other type fall back to plain ToString.
            return value.ToString();
        }

        /// <summary>
        /// Перечисляет значения из строки для составного условия фильтрации
        /// </summary>
        /// <param name="propertyValue">Значения фильтра разделенные через запятую. Эл-ты списка могут иметь обрамляющие ковычки и скобки</param>
        /// <param name="valueType">тип элементов</param>
        /// <returns></returns>
        /// <example>(1,4,6) -> IEnumerable(IEnumerable(int) {1,4,6})</example>
        /// <example>("Абр", "Абв", "Абс") -> IEnumerable(IEnumerable(string) {"Абр", "Абв", "Абс"})</example>
        /// <example>("01.01.23", "01.01.24", "01.01.25") ->IEnumerable(IEnumerable(System.DateTime) {"01.01.23", "01.01.24", "01.01.25"})</example>
        public static IEnumerable EnumerateValues(string propertyValue, Type valueType) {
            // Holds a typed array that grows by one element per item, so the returned sequence is
            // int[], string[] and so on, not object[]. It stays null if no item is added.
            object result = null;

            // One outer pair of parentheses is removed before the text is split on commas.
            // Splitting happens before quotes are stripped, so every comma separates items, even
            // one inside quotes. Example: "(1, 4, 6)" with int splits into "1", " 4" and " 6",
            // which are trimmed below to 1, 4 and 6. A null propertyValue fails at Trim.
            string[] strVals= TrimEdgeChar(propertyValue.Trim(), "(", ")").Split(new char[] { ',' });
            foreach (string v in strVals) {
                string strVal = v.Trim();

                // The type test runs for each item. Split always returns at least one string, so
                // an unsupported type always reaches the throw at the end.
                if (typeof(int).Equals(valueType)) {
                    int[] ret = (int[])result;
                    if (ret == null) {
                        ret = new int[0];
                    }
                    // Array.Resize allocates an array one element longer and copies the existing
                    // items into it before the new item is stored last.
                    Array.Resize<int>(ref ret, ret.Length + 1);
                    ret[ret.Length - 1] = Convert.ToInt32(strVal);
                    result = ret;
                }
                else if (typeof(short).Equals(valueType)) {
                    short[] ret = (short[])result;
                    if (ret == null) {
                        ret = new short[0];
                    }
                    Array.Resize<short>(ref ret, ret.Length + 1);
                    ret[ret.Length - 1] = Convert.ToInt16(strVal);
                    result = ret;
                }
                else if (typeof(long).Equals(valueType)) {
                    long[] ret = (long[])result;
                    if (ret == null) {
                        ret = new long[0];
                    }
                    Array.Resize<long>(ref ret, ret.Length + 1);
                    ret[ret.Length - 1] = Convert.ToInt64(strVal);
                    result = ret;
                }
                else if (typeof(byte).Equals(valueType)) {
                    byte[] ret = (byte[])result;
                    if (ret == null) {
                        ret = new byte[0];
                    }
                    Array.Resize<byte>(ref ret, ret.Length + 1);
                    ret[ret.Length - 1] = Convert.ToByte(strVal);
                    result = ret;
                }
                else if (typeof(string).Equals(valueType)) {
                    // One pair of surrounding quotes is removed, and items left empty are skipped.
                    // So "()" or a single "" item leaves result null rather than an empty array.
                    strVal = TrimEdgeChar(strVal, "\"");
                    if (strVal.Length > 0) {
                        string[] ret = (string[])result;
                        if (ret == null) {
                            ret = new string[0];
                        }
                        Array.Resize<string>(ref ret, ret.Length + 1);
                        ret[ret.Length - 1] = strVal;
                        result = ret;
                    }
                }
                else if (typeof(DateTime).Equals(valueType)) {
                    DateTime[] ret = (DateTime[])result;
                    if (ret == null) {
                        ret = new DateTime[0];
                    }
                    Array.Resize<DateTime>(ref ret, ret.Length + 1);
                    // Quotes around a date are removed before Convert.ToDateTime parses it with
                    // the current culture.
                    ret[ret.Length - 1] = Convert.ToDateTime(TrimEdgeChar(strVal, "\"", "\""));
                    result = ret;
                }
                else if (typeof(double).Equals(valueType)) {
                    double[] ret = (double[])result;
                    if (ret == null) {
                        ret = new double[0];
                    }
                    Array.Resize<double>(ref ret, ret.Length + 1);
                    // Because items were already split on commas, only a decimal point reaches
                    // this call intact. For example, "1,5" would already have become two items, 1
                    // and 5.
                    ret[ret.Length - 1] = ConvetStringToDouble(strVal);
                    result = ret;
                }
                else if (typeof(float).Equals(valueType)) {
                    float[] ret = (float[])result;
                    if (ret == null) {
                        ret = new float[0];
                    }
                    Array.Resize<float>(ref ret, ret.Length + 1);
                    ret[ret.Length - 1] = ConvetStringToFloat(strVal);
                    result = ret;
                }
                else if (typeof(bool).Equals(valueType)) {
                    bool[] ret = (bool[])result;
                    if (ret == null) {
                        ret = new bool[0];
                    }
                    Array.Resize<bool>(ref ret, ret.Length + 1);
                    // Convert.ToBoolean accepts only true or false, in any letter case.
                    ret[ret.Length - 1] = Convert.ToBoolean(strVal);
                    result = ret;
                }
                else {
                    throw new InvalidOperationException(
                        string.Format("Обработка типа {0} не поддерживается", valueType.Name)
                    );
                }
            }

            return (IEnumerable)result;
        }

        public static IEnumerable EnumerateValues(string propertyValue, string propertyValueType) {
            Type valueType = GARVANEX.ThesAccess.Utils.ConvertTypeDescriptionToTypeObject(propertyValueType);
            return EnumerateValues(propertyValue, valueType);
        }

        /// <summary>
        /// InValues is checked before the type, so its value is always parsed as a list by
        /// EnumerateValues and wrapped as ControlFilter&lt;IEnumerable&gt;, whatever the element
        /// type. For every other condition the type selects a typed ControlFilter&lt;T&gt;.
        /// </summary>
        public static IFilter CreateControlFilter(string propertyName, ConditionType condition, string propertyValue, Type propertyType) {
            if (ConditionType.InValues == condition) {
                return new ControlFilter<IEnumerable>(propertyName, condition, EnumerateValues(propertyValue, propertyType));
            }
            else if (typeof(int).Equals(propertyType)) {
                // For NullVal and NotNullVal, propertyValue is not parsed. The type's default is
                // stored in its place: 0, an empty string, new DateTime() or false.
                if (ConditionType.NullVal == condition || ConditionType.NotNullVal == condition) {
                    return new ControlFilter<int>(propertyName, condition, 0);
                }
                return new ControlFilter<int>(propertyName, condition, Convert.ToInt32(propertyValue));
            }
            else if (typeof(short).Equals(propertyType)) {
                if (ConditionType.NullVal == condition || ConditionType.NotNullVal == condition) {
                    return new ControlFilter<short>(propertyName, condition, (short)0);
                }
                return new ControlFilter<short>(propertyName, condition, Convert.ToInt16(propertyValue));
            }
            else if (typeof(byte).Equals(propertyType)) {
                if (ConditionType.NullVal == condition || ConditionType.NotNullVal == condition) {
                    return new ControlFilter<byte>(propertyName, condition, (byte)0);
                }
                return new ControlFilter<byte>(propertyName, condition, Convert.ToByte(propertyValue));
            }
            else if (typeof(long).Equals(propertyType)) {
                if (ConditionType.NullVal == condition || ConditionType.NotNullVal == condition) {
                    return new ControlFilter<long>(propertyName, condition, (long)0);
                }
                return new ControlFilter<long>(propertyName, condition, Convert.ToInt64(propertyValue));
            }
            else if (typeof(string).Equals(propertyType)) {
                if (ConditionType.NullVal == condition || ConditionType.NotNullVal == condition) {
                    return new ControlFilter<string>(propertyName, condition, string.Empty);
                }
                // One pair of surrounding quotes is removed, so "abc" in quotes becomes abc. Text
                // without quotes is kept as it is.
                return new ControlFilter<string>(propertyName, condition, TrimEdgeChar(propertyValue, "\""));
            }
            else if (typeof(DateTime).Equals(propertyType)) {
                if (ConditionType.NullVal == condition || ConditionType.NotNullVal == condition) {
                    return new ControlFilter<DateTime>(propertyName, condition, new DateTime());
                }
                // Quotes are stripped and the date is parsed with the current culture, the same
                // culture FormatFilterValue writes dates with.
                return new ControlFilter<DateTime>(propertyName, condition, Convert.ToDateTime(TrimEdgeChar(propertyValue, "\"")));
            }
            else if (typeof(double).Equals(propertyType)) {
                if (ConditionType.NullVal == condition || ConditionType.NotNullVal == condition) {
                    return new ControlFilter<double>(propertyName, condition, (double)0);
                }
                return new ControlFilter<double>(propertyName, condition, ConvetStringToDouble(propertyValue));
            }
            else if (typeof(float).Equals(propertyType)) {
                if (ConditionType.NullVal == condition || ConditionType.NotNullVal == condition) {
                    return new ControlFilter<float>(propertyName, condition, (float)0);
                }
                return new ControlFilter<float>(propertyName, condition, ConvetStringToFloat(propertyValue));
            }
            else if (typeof(bool).Equals(propertyType)) {
                if (ConditionType.NullVal == condition || ConditionType.NotNullVal == condition) {
                    return new ControlFilter<bool>(propertyName, condition, false);
                }
                return new ControlFilter<bool>(propertyName, condition, Convert.ToBoolean(propertyValue));
            }
            else {
                throw new InvalidOperationException(
                    string.Format("Обработка типа {0} не поддерживается", propertyType.Name)
                );
            }
        }

        public static IFilter CreateControlFilter(string propertyName, ConditionType condition, string propertyValue, string propertyValueType) {
            Type valueType = GARVANEX.ThesAccess.Utils.ConvertTypeDescriptionToTypeObject(propertyValueType);
            return CreateControlFilter(propertyName, condition, propertyValue, valueType);
        }

        public static PropertyDescriptor CreateClassifierProperty(IDisplayColumn displayColumn) {
            // A null column throws ArgumentNullException before any of its members are read.
            if (displayColumn == null) {
                throw new ArgumentNullException("displayColumn");
            }

            return CreateClassifierProperty(
                displayColumn.PropertyName, 
                displayColumn.PropertyType, 
                displayColumn.ColumnCaption);
        }

        /// <summary>
        /// Name and type are required. The caption is passed through without checks.
        /// </summary>
        public static PropertyDescriptor CreateClassifierProperty(string propertyName, Type propertyType, string caption) {
            if (string.IsNullOrEmpty(propertyName)) {
                throw new ArgumentNullException("propertyName");
            }
            if (propertyType == null) {
                throw new ArgumentNullException("propertyType");
            }

            // Value types are wrapped in Nullable<T>, so the resulting property can hold null.
            // String is already a reference type and is used as it is.
            if (typeof(int).Equals(propertyType)) {
                return new ClassifierProperty<Nullable<int>>(propertyName, caption);
            }
            else if (typeof(short).Equals(propertyType)) {
                return new ClassifierProperty<Nullable<short>>(propertyName, caption);
            }
            else if (typeof(byte).Equals(propertyType)) {
                return new ClassifierProperty<Nullable<byte>>(propertyName, caption);
            }
            else if (typeof(long).Equals(propertyType)) {
                return new ClassifierProperty<Nullable<long>>(propertyName, caption);
            }
            else if (typeof(string).Equals(propertyType)) {
                return new ClassifierProperty<string>(propertyName, caption);
            }
            else if (typeof(DateTime).Equals(propertyType)) {
                return new ClassifierProperty<Nullable<DateTime>>(propertyName, caption);
            }
            else if (typeof(double).Equals(propertyType)) {
                return new ClassifierProperty<Nullable<double>>(propertyName, caption);
            }
            else if (typeof(float).Equals(propertyType)) {
                return new ClassifierProperty<Nullable<float>>(propertyName, caption);
            }
            else if (typeof(bool).Equals(propertyType)) {
                return new ClassifierProperty<Nullable<bool>>(propertyName, caption);
            }
            else {
                throw new InvalidOperationException(
                    string.Format("Обработка типа {0} не поддерживается", propertyType.Name)
                );
            }
        }

        public static PropertyDescriptor CreateClassifierProperty(string propertyName, string propertyType, string caption) {
            Type valueType = GARVANEX.ThesAccess.Utils.ConvertTypeDescriptionToTypeObject(propertyType);
            return CreateClassifierProperty(propertyName, valueType, caption);
        }

        /// <summary>
        /// Переводит имя типа из формата TheAccess.IDataItem к формату Tracking (аналог метода <see cref="Tags.GetTypeName(Type)"/>. 
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ConvertTypeNameToANSI(Type type) {
            // Keywords are returned for the five types whose lowercased CLR name differs from the
            // keyword. Every other type uses its lowercased CLR name; for example, String gives
            // string, Double gives double, Byte gives byte and DateTime gives datetime.
            if (typeof(int).Equals(type)) {
                return "int";
            }
            else if (typeof(short).Equals(type)) {
                return "short";
            }
            else if (typeof(long).Equals(type)) {
                return "long";
            }
            else if (typeof(float).Equals(type)) {
                return "float";
            }
            else if (typeof(bool).Equals(type)) {
                return "bool";
            }
            return type.Name.ToLower();
        }

        public static string ConvertTypeNameToANSI(string typeName) {
            Type type = GARVANEX.ThesAccess.Utils.ConvertTypeDescriptionToTypeObject(typeName);
            return ConvertTypeNameToANSI(type);
        }

        public static string TrimEdgeChar(string val, string trimmingChar) {
            return TrimEdgeChar(val, trimmingChar, trimmingChar);
        }

        /// <summary>
        /// Removes exactly one character from each end, and only when both markers are present.
        /// Substring always drops one character per side, so markers are taken as one character
        /// long. Example: (1,2) becomes 1,2, while a value with only a leading quote is returned
        /// unchanged.
        /// </summary>
        public static string TrimEdgeChar(string val, string startChar, string endChar) {
            if (val.StartsWith(startChar) && val.EndsWith(endChar)) {
                val = val.Substring(1, val.Length - 2);
            }
            return val;
        }

        public static float ConvetStringToFloat(string strValue) {
            try {
                // A decimal comma becomes a point and the invariant culture is tried first. This lets
                // "1.5" and "1,5" both parse whatever the culture.
                return Convert.ToSingle(strValue.Replace(",", "."), CultureInfo.InvariantCulture);
            }
            catch (Exception) {
                // If the invariant parse fails, the same dot-form text is retried under the
                // current culture. If that also fails, its exception reaches the caller.
                return Convert.ToSingle(strValue.Replace(",", "."));
            }
        }

        public static double ConvetStringToDouble(string strValue) {
            try {
                // Same fallback as for floats. The comma is read as a decimal separator, not as a
                // group separator.
                return Convert.ToDouble(strValue.Replace(",", "."), CultureInfo.InvariantCulture);
            }
            catch (Exception) {
                return Convert.ToDouble(strValue.Replace(",", "."));
            }
        }
            
    }
}
