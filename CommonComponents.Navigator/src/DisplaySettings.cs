using System.Collections.Generic;
using System.Drawing;
using CommonComponents.Templates;
using CommonComponents.Templates.Converters;
using CommonComponents.Templates.Query;
using CommonComponents.Templates.Types;
using CommonComponents.Communication.Contract;
using CommonComponents.Navigator.CommunicationContract;


namespace CommonComponents.Navigator
{
    /// <summary>
    /// Метаинформация столбца грида навигатора со всеми нужными настройками отображения.
    /// Можно передвать как на сервер, на клиента. На сервер передается как информация об условиях фильтрации.
    /// </summary>
    public sealed class DisplaySettings
    {
        /// <summary>
        /// Makes the operation with this key current; throws InvalidOperationException when the key
        /// is not among ConditionOperators, so SetOperations must have filled the dictionary first.
        /// </summary>
        internal void SetActiveOperation(string key)
        {
            if (!ConditionOperators.ContainsKey(key))
                throw new System.InvalidOperationException("Ключ отсутствует в словаре операций");

            ActiveOperator = ConditionOperators[key];
            // The "none" operation leaves the name empty, so the column shows no active condition
            // text while ActiveOperator still holds the none entry.
            ActiveOperatorName = ActiveOperator.Id != OperationInfo.NoneOperation.Id
                ? ActiveOperator.Caption
                : string.Empty;
        }

        /// <summary>
        /// Видимая позиция выводимого столбца относительно друг друга 
        /// </summary>
        public int VisiblePosition { get; internal set; }

        /// <summary>
        /// Порядковый номер столбца на сервере (нужен для идентификации столбца при клиент-серверном взаимодействии)
        /// </summary>
        public int Number { get; internal set; }

        /// <summary>
        /// Возвращает или устанавливает конвертер типа
        /// </summary>
        public AbstractConverter TypeConverter { get; internal set; }

        /// <summary>
        /// Возвращает или устанавливает информацию о типе (имя + имя сборки)
        /// </summary>
        public TypeInfo TypeInfo { get; internal set; }

        /// <summary>
        /// Возвращает или устанавливает стилевое отображение картинки для типа 
        /// </summary>
        public Bitmap DataTypeImage { get; internal set; }

        /// <summary>
        /// Возвращает или устанавливает стилевое отображение текста, указывающего тип 
        /// </summary>
        public string DataTypeText { get; internal set; }

        /// <summary>
        /// В этом свойстве содержится строка форматирования для типа данных
        /// </summary>
        public string DataFormat { get; internal set; }

        /// <summary>
        /// Название использованной схемы форматирования
        /// </summary>
        public string PatternName { get; internal set; }

        /// <summary>
        /// Имя столбца
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Отображаемое имя столбца
        /// </summary>
        public string Caption { get; internal set; }

        /// <summary>
        /// Показывает виден или нет данный столбец
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Признак, что элемент отображается в строке результата
        /// </summary>
        public bool ShowInHeadline { get; set; }

        /// <summary>
        /// Признак, что столбец постоянный, т.е его нельзя скрыть
        /// </summary>
        public bool IsFixed { get; internal set; }

        /// <summary>
        /// В случае, когда статус столбца IsFixed = True, с этой настройкой можно избавиться от его спец отображения
        /// </summary>
        public bool ShowFixedIndicator { get; internal set; }

        /// <summary>
        /// Это текущая выбранная операция из промежутка для данного типа
        /// </summary>
        public OperationInfo ActiveOperator { get; internal set; }

        /// <summary>
        /// Возвращает или устанавливает имя текущей операции, выбранной в списке доступных операций для текущего типа
        /// </summary>
        public string ActiveOperatorName { get; internal set; }

        /// <summary>
        /// Текущее значение, по которому устанавливается фильтрующее условие 
        /// </summary>
        public string ActiveCompareValue { get; set; }

        /// <summary>
        /// Список операций возможных для данного типа
        /// </summary>
        public Dictionary<string, OperationInfo> ConditionOperators { get; private set; }

        /// <summary>
        /// Признак, показывающий, что для данного столбца есть условия фильтрации
        /// </summary>
        public bool HasConditions { get; internal set; }

        /// <summary>
        /// Признак, показывающий, что для данного столбца есть условия представления
        /// </summary>
        public bool HasPresentation { get; internal set; }

        /// <summary>
        /// Если в столбце есть правила представления данных, значит есть это свойство, оно описывает как нужно отображать данные в соответствии с условиями представления
        /// </summary>
        public List<HeaderAppearanceType> Appearance { get; internal set; }

        /// <summary>
        /// Если в столбце есть правила представления данных, значит есть это свойство и описывает как нужно отображать данные в соответствии с условиями представления.
        ///Имя категории является ключом
        /// </summary>
        public Dictionary<string, CategoryInfo> CategoryInfo { get; internal set; }

        /// <summary>
        /// Здесь хранятся настройки окна DataNavigator, которое показывается при щелчке по ячейке грида - это расширеный вариант, показывается как всплывающее окно
        /// </summary>
        public SecondaryNavigatorInfo SecondaryNavigatorInfo { get; internal set; }

        /// <summary>
        /// Список строк со значениями для ActiveCompareValue
        /// </summary>
        public List<string> ActiveCompareValues { get; internal set; }

        /// <summary>
        /// Значения контекста для передачи на сервер
        /// </summary>
        public List<string> ContextValues { get; internal set; }

        /// <summary>
        /// Список предыдущих значений для сравнения. Последнее значение указывает на текущие условия фильтрации
        /// </summary>
        public List<string> CompareValuesHistory { get; private set; }

        /// <summary>
        /// Признак, указывающий может данные столбец загружаться на клиента
        /// </summary>
        public bool CanUpload { get; internal set; }

        /// <summary>
        /// Признак, указывающий можно ли загружать данный столбец в клиент (устанавливается на сервере)
        /// </summary>
        public bool CanDisplay { get; internal set; }

        /// <summary>
        /// Collections start empty rather than null, so callers can add to them without checks;
        /// CanDisplay defaults to true until the server says otherwise.
        /// </summary>
        public DisplaySettings()
        {
            ConditionOperators = new Dictionary<string, OperationInfo>();
            ActiveCompareValues = new List<string>();
            ContextValues = new List<string>();
            CompareValuesHistory = new List<string>();
            HasPresentation = false;
            HasConditions = false;
            CanDisplay = true;
        }

        /// <summary>
        /// Copies the column template but not its filter state: the compare value, position and
        /// number are reset, and the history, compare values, context values, category info and
        /// secondary navigator info are left at their defaults.
        /// </summary>
        public DisplaySettings Clone()
        {
            var settings = new DisplaySettings();

            // The converter, type info and bitmap are shared by reference with the source, not
            // copied.
            settings.TypeConverter = TypeConverter;
            settings.TypeInfo = TypeInfo;
            // A null or empty Appearance leaves the clone's Appearance null.
            if (Appearance != null && Appearance.Count > 0)
            {
                var arr = new HeaderAppearanceType[Appearance.Count];
                Appearance.CopyTo(arr);
                settings.Appearance = new List<HeaderAppearanceType>();
                settings.Appearance.AddRange(arr);
            }
            // Keys and values are copied into arrays in the same enumeration order, so keys[n]
            // stays paired with values[n]; the OperationInfo objects themselves are shared.
            if (ConditionOperators.Count > 0)
            {
                string[] keys = new string[ConditionOperators.Keys.Count];
                OperationInfo[] values = new OperationInfo[ConditionOperators.Values.Count];
                ConditionOperators.Keys.CopyTo(keys, 0);
                ConditionOperators.Values.CopyTo(values, 0);

                for (int n = 0; n < ConditionOperators.Keys.Count; n++)
                {
                    settings.ConditionOperators.Add(keys[n], values[n]);
                }
            }
            // The clone starts on the "none" operation when it exists; otherwise ActiveOperator
            // stays null.
            if (settings.ConditionOperators.ContainsKey(OperationInfo.NoneOperation.Id))
            {
                settings.SetActiveOperation(OperationInfo.NoneOperation.Id);
            }
            settings.ActiveCompareValue = string.Empty;
            settings.VisiblePosition = 0;
            settings.Number = 0;

            settings.DataTypeImage = DataTypeImage;
            settings.DataTypeText = DataTypeText;
            settings.DataFormat = DataFormat;
            settings.PatternName = PatternName;
            settings.Name = Name;
            settings.Caption = Caption;
            settings.Visible = Visible;
            settings.ShowInHeadline = ShowInHeadline;
            settings.IsFixed = IsFixed;
            settings.ShowFixedIndicator = ShowFixedIndicator;
            settings.HasConditions = HasConditions;
            settings.HasPresentation = HasPresentation;
            settings.CanUpload = CanUpload;
            settings.CanDisplay = CanDisplay;
            return settings;
        }

        /// <summary>
        /// Возвращает значение, указывающее, является ли тип числовым
        /// </summary>
        public bool IsNumericType()
        {
            // Numeric means a primitive value type other than bool and char, e.g. int, double or
            // byte; decimal is not primitive and counts as not numeric.
            return TypeInfo != null
                   && TypeInfo.Type != null
                   && TypeInfo.Type.IsValueType
                   && TypeInfo.Type.IsPrimitive
                   && (!TypeInfo.Type.Equals(typeof (bool)))
                   && (!TypeInfo.Type.Equals(typeof (char)));
        }

        /// <summary>
        /// Same rule as the instance overload, but it throws NullReferenceException on a null type
        /// instead of returning false.
        /// </summary>
        public static bool IsNumericType(System.Type type)
        {
            return type.IsValueType
                   && type.IsPrimitive
                   && (!type.Equals(typeof (bool)))
                   && (!type.Equals(typeof (char)));
        }

        /// <summary>
        /// Rebuilds the operation list for the column type from the definition whose TypeName
        /// matches TypeInfo.Name, ignoring case.
        /// </summary>
        internal void SetOperations(
            List<TypeOperationInfo> typeDefinitions, string conditionNames, string defaultOperation)
        {
            // Clearing comes first, so a missing type or definition leaves the column with no
            // operations and no active operator.
            ClearOperations();

            if (TypeInfo is null || typeDefinitions is null)
            {
                return;
            }

            var definition = typeDefinitions.Find(i => string.Compare(i.TypeName, TypeInfo.Name, true) == 0);

            if (definition is null)
            {
                return;
            }

            foreach (var o in definition.Operations)
            {
                var info = o.ToOperationInfo();
                // An empty list or "default" allows every operation; otherwise Contains is a
                // substring test, so an id contained inside another name also matches. A null
                // conditionNames throws here.
                if (conditionNames == string.Empty || conditionNames == "default" || conditionNames.Contains(info.Id))
                {
                    // A duplicate operation id in the definition makes Add throw
                    // ArgumentException.
                    ConditionOperators.Add(info.Id, info);
                    // The default becomes active only when its id is among the allowed operations;
                    // otherwise ActiveOperator stays null.
                    if (defaultOperation != string.Empty && defaultOperation == info.Id)
                        SetActiveOperation(info.Id);
                }
            }
        }

        /// <summary>
        /// Drops the operations together with the chosen operator and compare values, since they
        /// only make sense for the old list.
        /// </summary>
        private void ClearOperations()
        {
            ConditionOperators.Clear();
            ActiveOperator = null;
            ActiveCompareValue = string.Empty;
            ActiveCompareValues.Clear();
        }
    }
}
