using System;
using System.Collections.Generic;
using System.Linq;
using CommonComponents.Configuration;
using CommonComponents.GenericHost;
using CommonComponents.ThesAccess;
using System.Configuration;

/* Константы, списки и т.п. для выделения в отдельный файл */
namespace GARVANEX.ThesAccess
{
    /// <summary>
    /// Вспомогательный класс. Для удобного сравнения пар типов ( источник-приемник )<br/>
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Holds the full names of the types the standard providers accept. They match the nine
        /// branches of the type switches below, so adding a type means updating every switch as
        /// well.
        /// </summary>
        private static readonly string[] _uni_provider_types = new string[]  { 
                            "System.Int16", 
                            "System.Int32", 
                            "System.Int64", 
                            "System.DateTime", 
                            "System.Double", 
                            "System.Single",
                            "System.Boolean",
                            "System.String",
                            "System.Byte" };

        /// <summary>
        /// Conditions without an entry here cannot be turned into SQL and make ConvertToSqlOperator
        /// throw. The same array is exposed through AvailableConditions.
        /// </summary>
        private static KeyValuePair<ConditionType, string>[] _list = 
        {
            new KeyValuePair<ConditionType,string>(ConditionType.CollectionIn,    "in"),
            new KeyValuePair<ConditionType,string>(ConditionType.Equal,    "="),
            new KeyValuePair<ConditionType,string>(ConditionType.More,     ">"),
            new KeyValuePair<ConditionType,string>(ConditionType.Less,     "<"),
            new KeyValuePair<ConditionType,string>(ConditionType.MoreOrEqualTo,     ">="),
            new KeyValuePair<ConditionType,string>(ConditionType.LessOrEqualTo,     "<="),
            new KeyValuePair<ConditionType,string>(ConditionType.Like,     "like"),
            new KeyValuePair<ConditionType,string>(ConditionType.IsNull,     "is null"),
            new KeyValuePair<ConditionType,string>(ConditionType.IsNotNull,     "is not null")
        };

        /// <summary>
        /// Сравнивает типы, представленные строковым представлением.
        /// </summary>
        /// <example>
        /// используется при сложении двух таблиц разных провайдеров, с целью 
        /// выяснить сложение каких типов допустимо.
        /// </example>
        /// <returns>Возвращает true если типы одинаковы.</returns>
        public static bool TypesEqual(string sourceType, string destType)
        {
            // Both names are resolved with throwOnError set, so an unknown name throws
            // TypeLoadException instead of returning false. The comparison is symmetric, so the
            // argument order does not change the result.
            Type dest = Utils.ConvertTypeDescriptionToTypeObject(sourceType);
            Type src = Utils.ConvertTypeDescriptionToTypeObject(destType);
            // Aliases are resolved first, so "int" and "System.Int32" compare equal.
            return dest.Equals(src);
        }

        /// <summary>
        /// Является ли строковый параметр допустимым типом данных для стандартных
        /// провайдеров.
        /// </summary>
        public static bool IsValidUniProviderType(string val)
        {
            // Aliases are mapped before lookup, so "int" passes. "uint" maps to System.UInt32,
            // which is not in the list, so it returns false.
            string typename = ConvertDescriptionName( val );
            return _uni_provider_types.AsEnumerable().Contains(typename);
        }

        /// <summary>
        /// Возвращает строку для вывода в лог всех разрешенных типов
        /// данных для стандартных провайдеров.
        /// </summary>
        public static string GetSupportedUniProviderTypes()
        {
            // Comma-separated full names for log output, for example "System.Int16, System.Int32,
            // …".
            return string.Join(", ", _uni_provider_types);
        }

        /// <summary>
        /// Для безопасной проверки IFilter на возможность приведения к IFilter[T].
        /// </summary>
        public static bool IsFilterCastPossible<T>(IFilter f)
        {
            // Uses "as", so a null or non-matching filter gives false and never throws.
            return (f as IFilter<T>) != null;
        }

        /// <summary>
        /// Для безопасной проверки IFilter на возможность приведения к IFilter.
        /// </summary>
        public static bool TryFilterCast(Type type, IFilter filter)
        {
            // Types are matched by exact equality in the same order as the other switches. A type
            // outside the nine supported ones throws instead of returning false.
            if (typeof(Int16).Equals(type))
            {
                return IsFilterCastPossible<Int16>(filter);
            }
            else if (typeof(Int32).Equals(type))
            {
                return IsFilterCastPossible<Int32>(filter);
            }
            else if (typeof(Int64).Equals(type))
            {
                return IsFilterCastPossible<Int64>(filter);
            }
            else if (typeof(string).Equals(type))
            {
                return IsFilterCastPossible<string>(filter);
            }
            else if (typeof(DateTime).Equals(type))
            {
                return IsFilterCastPossible<DateTime>(filter);
            }
            else if (typeof(double).Equals(type))
            {
                return IsFilterCastPossible<double>(filter);
            }
            else if (typeof(float).Equals(type))
            {
                return IsFilterCastPossible<float>(filter);
            }
            else if (typeof(bool).Equals(type))
            {
                return IsFilterCastPossible<bool>(filter);
            }
            else if (typeof(byte).Equals(type))
            {
                return IsFilterCastPossible<byte>(filter);
            }
            else
            {
                // Unknown types are an application error and are not treated as "cast not
                // possible", so callers cannot use this method to probe arbitrary types.
                string message = string.Format(@"Неизвестный тип ""{0}""", type.FullName);
                throw new InvalidOperationException(string.Format(Properties.Resource.AppError, message));
            }
        }

        /// <summary>
        /// Для безопасной проверки IFilter на возможность приведения к IFilter.
        /// Тип задается строковым представлением
        /// </summary>
        public static bool TryFilterCast(string typeName, IFilter filter)
        {
            Type type = Utils.ConvertTypeDescriptionToTypeObject(typeName);
            return TryFilterCast(type, filter);
        }

        /// <summary>
        /// Получает значение из фильтра.<br/>
        /// Приводит значение к типу, указанному в качестве параметра. Тип должен соответствовать<br/>
        /// типу значения фильтра. Для этого перед вызовом метода используются дополнительные проверки,
        /// такие как <see cref="IsFilterCastPossible"/> или <see cref="TryFilterCast(string, IFilter)"/>
        /// </summary>
        /// <example>
        /// IFilter f = GetFilter();<br/>
        /// Nullable&lt;Int64&gt;? value = (Nullable&lt;Int64&gt;?)Utils.GetFilterValue(typeof(Int64), f);
        /// </example>
        /// <throws cref="InvalidOperationException"></throws>
        public static T GetFilterValue<T>(IFilter f)
        {
            // A mismatch is reported as InvalidOperationException with the property name, not as
            // the InvalidCastException a direct cast would throw.
            if (!IsFilterCastPossible<T>(f))
            {
                throw new InvalidOperationException(
                    string.Format(Properties.Resource.InvalidCastOccured, f.PropertyName, typeof(T)));
            }

            // The cast is exact. A filter built as IFilter<Int32> does not pass for T = Int64,
            // even though the value would fit.
            return ((IFilter<T>)f).Value;
        }

        /// <summary>
        /// Получает значение из фильтра.<br/>
        /// Приводит значение к типу, указанному в качестве параметра. Тип должен соответствовать<br/>
        /// типу значения фильтра. Для этого перед вызовом метода используются дополнительные проверки,
        /// такие как <see cref="IsFilterCastPossible"/> или <see cref="TryFilterCast(string, IFilter)"/>
        /// </summary>
        /// <example>
        /// IFilter f = GetFilter();<br/>
        /// object value = Utils.GetFilterValue(typeof(Int64), f);
        /// </example>
        /// <throws cref="InvalidOperationException"></throws>
        public static object GetFilterValue(Type type, IFilter filter)
        {
            if (typeof(Int16).Equals(type))
            {
                return GetFilterValue<Int16>(filter);
            }
            else if (typeof(Int32).Equals(type))
            {
                return GetFilterValue<Int32>(filter);
            }
            else if (typeof(Int64).Equals(type))
            {
                return GetFilterValue<Int64>(filter);
            }
            else if (typeof(string).Equals(type))
            {
                return GetFilterValue<string>(filter);
            }
            else if (typeof(DateTime).Equals(type))
            {
                return GetFilterValue<DateTime>(filter);
            }
            else if (typeof(double).Equals(type))
            {
                return GetFilterValue<double>(filter);
            }
            else if (typeof(float).Equals(type))
            {
                return GetFilterValue<float>(filter);
            }
            else if (typeof(bool).Equals(type))
            {
                return GetFilterValue<bool>(filter);
            }
            else if (typeof(byte).Equals(type))
            {
                return GetFilterValue<byte>(filter);
            }
            else
            {
                string message = string.Format(@"Неизвестный тип ""{0}""", type.FullName);
                throw new InvalidOperationException(string.Format(Properties.Resource.AppError, message));
            }
        }

        /// <summary>
        /// Получает значение из фильтра.<br/>
        /// Приводит значение к типу, указанному в качестве параметра. Тип должен соответствовать<br/>
        /// типу значения фильтра. Для этого перед вызовом метода используются дополнительные проверки,
        /// такие как <see cref="IsFilterCastPossible"/> или <see cref="TryFilterCast(string, IFilter)"/>
        /// Тип фильтра описан строковым представлением <see cref="Type"/>.<c>FullName</c>
        /// </summary>
        /// <example>
        /// IFilter f = GetFilter();<br/>
        /// object value = Utils.GetFilterValue(<c>"System.Int64"</c>, f);
        /// </example>
        /// <throws cref="InvalidOperationException"></throws>
        public static object GetFilterValue(string typeName, IFilter filter)
        {
            Type type = Utils.ConvertTypeDescriptionToTypeObject(typeName);
            return GetFilterValue(type, filter);
        }

        /// <summary>
        /// Возвращает сериализуемую версию IFilter.
        /// </summary>
        public static IFilter ConvertToSerializableFilter(IFilter filter)
        {
            IFilter result = null;
            // CollectionIn filters carry a collection instead of a scalar, so they are handled
            // apart from the type switch below and their ValueType is not consulted.
            if (ConditionType.CollectionIn == filter.Condition)
            {
                if (!IsFilterCastPossible<System.Collections.IEnumerable>(filter) )
                {
                    throw new InvalidOperationException(
                    string.Format(Properties.Resource.InvalidCastOccured, 
                        filter.PropertyName, @"IEnumerable"));
                }

                    // The source enumerable is copied into a plain object[] so the new filter
                    // holds concrete values rather than the caller's collection. An empty source
                    // gives an empty array, not null.
                    object[] arr = new object[0];
                    foreach(object obj in GetFilterValue<System.Collections.IEnumerable>(filter))
                    {
                        // The array grows by one element per item, so n items cost about n²/2
                        // element copies; for 1000 items that is roughly 500000.
                        Array.Resize(ref arr, arr.Length + 1);
                        arr[arr.Length - 1] = obj;
                    }

                    // The element types are not checked here, so a mixed collection passes through
                    // unchanged.
                    result =  new Filter<System.Collections.IEnumerable>(filter.PropertyName, filter.Condition, 
                                            (System.Collections.IEnumerable)arr);
            }
            else
            {
                // ValueType goes through the same alias mapping as the other helpers, so "int" and
                // "System.Int32" both select the Int32 branch.
                Type valueType = ConvertTypeDescriptionToTypeObject(filter.ValueType);
            
                if (typeof(Int16).Equals(valueType))
                {
                    // GetFilterValue checks that the filter is IFilter<Int16> and throws
                    // InvalidOperationException otherwise, so this cast cannot fail on a mismatch.
                    result = new Filter<Int16>(filter.PropertyName, filter.Condition, 
                                        (Int16)GetFilterValue(valueType, filter));
                }
                else if (typeof(Int32).Equals(valueType))
                {
                    result = new Filter<Int32>(filter.PropertyName, filter.Condition, 
                                        (Int32)GetFilterValue(valueType, filter));
                }
                else if (typeof(Int64).Equals(valueType))
                {
                    result = new Filter<Int64>(filter.PropertyName, filter.Condition, 
                                        (Int64)GetFilterValue(valueType, filter));
                }
                else if (typeof(string).Equals(valueType))
                {
                    result = new Filter<string>(filter.PropertyName, filter.Condition, 
                                        (string)GetFilterValue(valueType, filter));
                }
                else if (typeof(DateTime).Equals(valueType))
                {
                    result = new Filter<DateTime>(filter.PropertyName, filter.Condition, 
                                        (DateTime)GetFilterValue(valueType, filter));
                }
                else if (typeof(double).Equals(valueType))
                {
                    result = new Filter<double>(filter.PropertyName, filter.Condition, 
                                        (double)GetFilterValue(valueType, filter));
                }
                else if (typeof(float).Equals(valueType))
                {
                    result = new Filter<float>(filter.PropertyName, filter.Condition, 
                                        (float)GetFilterValue(valueType, filter));
                }
                else if (typeof(bool).Equals(valueType))
                {
                    result = new Filter<bool>(filter.PropertyName, filter.Condition, 
                                        (bool)GetFilterValue(valueType, filter));
                }
                else if (typeof(byte).Equals(valueType)) 
                {
                    result = new Filter<byte>(filter.PropertyName, filter.Condition, 
                                        (byte)GetFilterValue(valueType, filter));
                }
                else
                {
                    string message = string.Format(@"Неизвестный тип ""{0}""", valueType.FullName);
                    throw new InvalidOperationException(string.Format(Properties.Resource.AppError, message));
                }
            }

            // Never null here, because every path either assigns result or throws.
            return result;
        }

        /// <summary>
        /// Создает свойство указанного типа с указанным именем.<br/>
        /// Попытка присвоения типу значения, несовместимого с указанным типом<br/>
        /// приведет к возникновению исключения (например, присвоения строки или десятичного дроби<br/>
        /// типу, представленному целым числом).<br/>
        /// Исключения: InvalidCastException, OverflowException, ArgumentNullException.
        /// <seealso cref="Utils.GetFilterValue(string,IFilter)"/>
        /// </summary>
        /// <param name="propertyName">Имя создаваемого свойства.</param>
        /// <param name="propertyType">Тип создаваемого свойства.</param>
        /// <param name="value">Значение создавадемого свойства.</param>
        /// <returns>Свойство заданного типа, с заданным именем и значением.</returns>
        public static IProperty CreateNewProperty(string propertyName, string propertyType, object value)
        {
            Type type = ConvertTypeDescriptionToTypeObject(propertyType);
            return CreateNewProperty(propertyName, type, value);
        }

        /// <summary>
        /// Создает свойство указанного типа с указанным именем.<br/>
        /// Попытка присвоения типу значения, несовместимого с указанным типом<br/>
        /// приведет к возникновению исключения (например, присвоения строки или десятичного дроби<br/>
        /// типу, представленному целым числом).<br/>
        /// Исключения: InvalidCastException, OverflowException, ArgumentNullException.
        /// <seealso cref="Utils.GetFilterValue(string,IFilter)"/>
        /// </summary>
        /// <param name="propertyName">Имя создаваемого свойства.</param>
        /// <param name="propertyType">Тип создаваемого свойства.</param>
        /// <param name="value">Значение создаваемого свойства.</param>
        /// <returns>Свойство заданного типа, с заданным именем и значением.</returns>
        public static IProperty CreateNewProperty(string propertyName, Type propertyType, object value)
        {
            // Each branch wraps the value in a nullable property (Int16? and so on), so database
            // NULLs survive as null. The branch list must stay in step with the other type
            // switches in this class.
            if (typeof(Int16).Equals(propertyType))
            {
                Nullable<Int16> val = null;
                if (!DBNull.Value.Equals(value))
                {
                    // An exact type match is unboxed directly; other types are converted. For
                    // example a boxed Int32 5 becomes Int16 5, and a boxed Int16 skips Convert
                    // entirely.
                    if (value is Int16)
                    {
                        val = (Int16)value;
                    }
                    else
                    {
                        // Only DBNull gives a null property. A C# null reaches Convert and becomes
                        // 0, Convert.ToInt16(70000) throws OverflowException, and
                        // Convert.ToInt16(2.5) rounds to 2.
                        val = Convert.ToInt16(value);
                    }
                }

                return new Property<Int16?>(propertyName, val);
            }
            else if (typeof(Int32).Equals(propertyType))
            {
                Nullable<Int32> val = null;
                if (!DBNull.Value.Equals(value))
                {
                    if (value is Int32)
                    {
                        val = (Int32)value;
                    }
                    else
                    {
                        val = Convert.ToInt32(value);
                    }
                }

                return new Property<Int32?>(propertyName, val);
            }
            else if (typeof(Int64).Equals(propertyType))
            {
                Nullable<Int64> val = null;
                if (!DBNull.Value.Equals(value))
                {
                    if (value is Int64)
                    {
                        val = (Int64)value;
                    }
                    else
                    {
                        val = Convert.ToInt64(value);
                    }
                }

                return new Property<Int64?>(propertyName, val);
            }
            else if (typeof(string).Equals(propertyType))
            {
                string val = null;
                if (!DBNull.Value.Equals(value))
                {
                    if (value is string)
                    {
                        val = (string)value;
                    }
                    else
                    {
                        // Convert.ToString of a C# null gives an empty string, so only DBNull
                        // produces a null string property.
                        val = Convert.ToString(value);
                    }
                }

                return new Property<string>(propertyName, val);
            }
            else if (typeof(DateTime).Equals(propertyType))
            {
                Nullable<DateTime> val = null;
                if (!DBNull.Value.Equals(value))
                {
                    if (value is DateTime)
                    {
                        val = (DateTime)value;
                    }
                    else
                    {
                        // A C# null becomes DateTime.MinValue here. A string is parsed with the
                        // current culture, so "01.02.2020" can mean different dates on different
                        // machines.
                        val = Convert.ToDateTime(value);
                    }
                }

                return new Property<DateTime?>(propertyName, val);
            }
            else if (typeof(double).Equals(propertyType))
            {
                Nullable<double> val = null;
                if (!DBNull.Value.Equals(value))
                {
                    if (value is double)
                    {
                        val = (double)value;
                    }
                    else
                    {
                        // Strings are parsed with the current culture, so a decimal separator that
                        // does not match it throws FormatException.
                        val = Convert.ToDouble(value);
                    }
                }

                return new Property<double?>(propertyName, val);
            }
            else if (typeof(float).Equals(propertyType))
            {
                Nullable<float> val = null;
                if (!DBNull.Value.Equals(value))
                {
                    if (value is float)
                    {
                        val = (float)value;
                    }
                    else
                    {
                        val = Convert.ToSingle(value);
                    }
                }

                return new Property<float?>(propertyName, val);
            }
            else if (typeof(bool).Equals(propertyType))
            {
                Nullable<bool> val = null;
                if (!DBNull.Value.Equals(value))
                {
                    if (value is bool)
                    {
                        val = (bool)value;
                    }
                    else
                    {
                        // A C# null becomes false. Numbers map nonzero to true, and strings must
                        // be "True" or "False" in any case.
                        val = Convert.ToBoolean(value);
                    }
                }

                return new Property<bool?>(propertyName, val);
            }
            else if (typeof(byte).Equals(propertyType))
            {
                Nullable<byte> val = null;
                if (!DBNull.Value.Equals(value))
                {
                    if (value is byte)
                    {
                        val = (byte)value;
                    }
                    else
                    {
                        // Values outside 0..255, such as 256 or -1, throw OverflowException.
                        val = Convert.ToByte(value);
                    }
                }

                return new Property<byte?>(propertyName, val);
            }
            else
            {
                string message = string.Format(@"Неизвестный тип ""{0}""", propertyType.FullName);
                throw new InvalidOperationException(string.Format(Properties.Resource.AppError, message));
            }
        }

        /// <summary>
        /// Получает заначение свойства DataItem.
        /// Возвращает не удовлетворяет дотнет рекомендациям, т.к. возвращает либо null, либо DBNull.<br/>
        /// DBNull возможен только в случае остутсвия значения у свойства или, если свойство не было определено.
        /// </summary>
        /// <param name="item">DataItem, хранящий свойства.</param>
        /// <param name="propertyName">Имя свойства.</param>
        /// <param name="propertyType">Тип свойства.</param>
        /// <returns>Либо значение свойства, либо null, либо DBNull.</returns>
        internal static object GetDataItemValue(IDataItem item, string propertyName, string propertyType)
        {
            Type type = ConvertTypeDescriptionToTypeObject(propertyType);
            return GetDataItemValue(item, propertyName, type);
        }

        /// <summary>
        /// Получает заначение свойства DataItem.
        /// Возвращает не удовлетворяет дотнет рекомендациям, т.к. возвращает либо null, либо DBNull.<br/>
        /// DBNull возможен только в случае остутсвия значения у свойства или, если свойство не было определено.
        /// </summary>
        /// <param name="item">DataItem, хранящий свойства.</param>
        /// <param name="propertyName">Имя свойства.</param>
        /// <param name="propertyType">Тип свойства.</param>
        /// <returns>Либо значение свойства, либо null, либо DBNull.</returns>
        internal static object GetDataItemValue(IDataItem item, string propertyName, Type propertyType)
        {
            // Values are read as nullable types, so a property without a value boxes to null. A
            // DBNull result can only come from the item's own GetValue.
            if (typeof(Int16).Equals(propertyType))
            {
                // The type argument must match the nullable form used by CreateNewProperty
                // (Int16?), otherwise the stored Property<Int16?> is read under a different type.
                return item.GetValue<Int16?>(propertyName);
            }
            else if (typeof(Int32).Equals(propertyType))
            {
                return item.GetValue<Int32?>(propertyName);
            }
            else if (typeof(Int64).Equals(propertyType))
            {
                return item.GetValue<Int64?>(propertyName);
            }
            else if (typeof(string).Equals(propertyType))
            {
                return item.GetValue<string>(propertyName);
            }
            else if (typeof(DateTime).Equals(propertyType))
            {
                return item.GetValue<DateTime?>(propertyName);
            }
            else if (typeof(double).Equals(propertyType))
            {
                return item.GetValue<double?>(propertyName);
            }
            else if (typeof(float).Equals(propertyType))
            {
                return item.GetValue<float?>(propertyName);
            }
            else if (typeof(bool).Equals(propertyType))
            {
                return item.GetValue<bool?>(propertyName);
            }
            else if (typeof(byte).Equals(propertyType))
            {
                return item.GetValue<byte?>(propertyName);
            }
            else
            {
                string message = string.Format(@"Неизвестный тип ""{0}""", propertyType.FullName);
                throw new InvalidOperationException(string.Format(Properties.Resource.AppError, message));
            }
        }

        /// <summary>
        /// Извлекает конфигурационную секцию целиком, для внутринних нужд провайдера.
        /// </summary>
        /// <typeparam name="TConfigurationSection">Конфигурационный класс (<see cref= "ConfigurationSection"/>).</typeparam>
        /// <returns></returns>
        public static TConfigurationSection GetConfigurationSection<TConfigurationSection>(string configProfileName)
            where TConfigurationSection : ConfigurationSection
        {
            TConfigurationSection section;
            bool res = false;
            // The configuration service is fetched from the host on every call and is not cached
            // here.
            IConfigurationDataService cds = Host.Services.Get<IConfigurationDataService>();
            // A null or empty profile name selects ProfileInfo.Default, which is how
            // GetProfileName's null result falls back to the default profile.
            if (string.IsNullOrEmpty(configProfileName))
            {
                res = cds.TryGetSection<TConfigurationSection>(ProfileInfo.Default, out section);
            }
            else
            {
                ProfileInfo profileInfo = new ProfileInfo(configProfileName);
                res = cds.TryGetSection<TConfigurationSection>(profileInfo, out section);
            }

            // A missing section is turned into an exception, so callers never see a null section
            // from this method.
            if (!res)
            {
                throw new InvalidOperationException(
                    string.Format(
                    @"Не найден раздел конфигурации, доступа к справочникам " +
                    @"(конфигурационная секция, читаемая классом «{0}»).", typeof(TConfigurationSection).FullName));
            }

            return section;
        }

        /// <summary>
        /// Возвращает условия, которые могут использовать SQL провайдеры.
        /// </summary>
        public static IEnumerable<KeyValuePair<ConditionType, string>> AvailableConditions
        {
            get
            {
                return _list;
            }
        }

        /// <summary>
        /// Конвертирует значения условий, определенных в IFilter в 
        /// представление условия SQL запроса.
        /// </summary>
        public static string ConvertToSqlOperator(ConditionType val)
        {
            // Linear search returning the first match; with nine entries the cost does not matter,
            // and a duplicate key would hide every later entry.
            foreach (KeyValuePair<ConditionType, string> pair in _list)
            {
                if (pair.Key == val)
                {
                    return pair.Value;
                }
            }

            // Reached for any ConditionType missing from _list; there is no default operator.
            throw new InvalidOperationException(
                string.Format(Properties.Resource.SqlOperatorNotDefined, val.ToString()));
        }

        /// <summary>
        /// Конвертирует псевдонимы типов в полное наименование пространства.
        /// </summary>
        /// <returns>else typeDescription</returns>
        private static string ConvertDescriptionName(string typeDescription)
        {
            // The input is trimmed but matched case-sensitively, so "Int" or "INT" fall through
            // unchanged to Type.GetType.
            switch (typeDescription.Trim())
            {
                case "sbyte":
                case "SByte":
                    return "System.SByte";
                case "byte":
                case "Byte":
                    return "System.Byte";
                case "char":
                case "Char":
                    return "System.Char";
                case "short":
                case "Int16":
                    return "System.Int16";
                case "ushort":
                case "UInt16":
                    return "System.UInt16";
                case "int":
                case "Int32":
                    return "System.Int32";
                case "uint":
                    return "System.UInt32";
                case "long":
                case "Int64":
                    return "System.Int64";
                case "ulong":
                case "UInt64":
                    return "System.UInt64";
                case "bool":
                case "Boolean":
                    return "System.Boolean";
                case "float":
                case "Single":
                    return "System.Single";
                case "decimal":
                case "Decimal":
                    return "System.Decimal";
                case "double":
                case "Double":
                    return "System.Double";
                case "string":
                case "String":
                    return "System.String";
                case "DateTime":
                    return "System.DateTime";
                default:
                    // Unmatched names are returned trimmed, so full names such as "System.Int64"
                    // pass straight to Type.GetType.
                    return typeDescription.Trim();
            }
        }

        /// <summary>
        /// Конвертирует строковое выражение типа данных в объект <see cref="Type"/>
        /// </summary>
        /// <param name="typeDescription">Строковое представление типа</param>
        /// <returns>Объект <see cref="Type"/></returns>
        public static Type ConvertTypeDescriptionToTypeObject(string typeDescription)
        {
            // throwOnError is true and ignoreCase is false. Without an assembly qualifier,
            // Type.GetType finds only types in the calling assembly or mscorlib, which covers all
            // the System types above.
            return Type.GetType(ConvertDescriptionName(typeDescription), true, false);
        }

        /// <summary>
        /// Конвертирует строковое представление в тип T
        /// </summary>
        public static T ConvertValueFromStringToType<T>(string value)
        {
            Type type = typeof(T);
            if (type.IsEnum)
            {
                // Enum names are parsed ignoring case, and numeric strings are accepted too, so
                // "2" yields the member with value 2 even when no member has that value.
                return (T)Enum.Parse(type, value, true);
            }

            // Convert.ChangeType uses the current culture and throws InvalidCastException for
            // Nullable<T> targets, so T must be a non-nullable type.
            return (T)Convert.ChangeType(value, type);
        }

        /// <summary>
        /// Конвертирует строковое представление в тип <see cref="Type"/>
        /// </summary>
        public static object ConvertValueFromStringToType(Type type, string value)
        {
            if (type.IsEnum)
            {
                // Same rules as the generic overload: enum names ignore case, and a null value
                // throws ArgumentNullException.
                return Enum.Parse(type, value, true);
            }

            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// Ключ параметра, содержащего имя профиля конфигурации.
        /// </summary>
        private const string keyThesAccessMetaData = "ThesAccessConfigProfileName";

        /// <summary>
        /// Возвращает имя профиля, при условии, что оно определено в 
        /// параметре недефинированного именованного профиля::Application::ThesAccessConfigProfileName.
        /// Рекомендуется обращаться вместо "свойтсва" <see cref="TConfigurationSection.ConfigProfileName"/>
        /// на случай, выхода нового релиза библиотеки, требующей такого изменения.
        /// </summary>
        public static string GetProfileName()
        {
            // Reads appSettings from the default profile, because the profile name is the thing
            // being looked up.
            AppSettingsSection section = GetConfigurationSection<AppSettingsSection>(null);
            KeyValueConfigurationElement element = section.Settings[keyThesAccessMetaData];
            // A missing key and an empty value both give null, which GetConfigurationSection
            // treats as the default profile.
            if (element == null || string.IsNullOrEmpty(element.Value))
            {
                return null;
            }

            return element.Value;
        }
    }
}
