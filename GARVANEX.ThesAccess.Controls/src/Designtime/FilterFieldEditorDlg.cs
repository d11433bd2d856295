/*
 * Edits a collection of IFilter objects as grid rows of DlgItem, each holding a field name, a
 * condition, value text and a type name. The base constructor first converts every incoming filter
 * to a row through ConvertOuterToInner. Only after that does it call PrepareDialog, which loads
 * the classifier's property list from the config file and adds the four columns with their
 * drop-down lists. The constructor then attaches the cell-change handler that fills a row's type
 * from the chosen field. ValidateForm checks the rows, and the inherited Items getter turns each
 * row back into a filter through ConvertInnerToOuter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

using GARVANEX.ThesAccess.Controls;

using CommonComponents.ThesAccess;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using GARVANEX.ThesAccess;

namespace GARVANEX.ThesAccess.Controls.Designtime
{
    internal class FilterFieldEditorDlg : EditorBaseDialog<FilterFieldEditorDlg.DlgItem, IFilter>
    {
        /// <summary>
        /// Property descriptions of the chosen classifier. Null until PrepareDialog sets it, which
        /// is after the rows were already converted. Later used as the source of the field
        /// drop-down and for type lookups.
        /// </summary>
        private IEnumerable<ClassifierPropertyDesc> _classifierProperties;

        /// <summary>
        /// Создает новый экземпляр.
        /// </summary>
        /// <param name="wndCaption">Заголовок диалогового окна.</param>
        /// <param name="asyncValue">Асинхронное значение.</param>
        public FilterFieldEditorDlg(string wndCaption, string pathToConfig, string namedConfig, string classifierName, ICollection<IFilter> value) 
            : base(wndCaption, pathToConfig, namedConfig, classifierName, value)
        {
            // Attached after the base constructor has loaded rows and built columns, so none of
            // that setup reaches the handler.
            _grid.CellChange += new CellEventHandler(_grid_CellChange);
        }

        protected override void PrepareDialog(string pathToConfig, string namedConfig, string classifierName)
        {
            // Reads the classifier's properties for the named configuration from the config file
            // at pathToConfig.
            ThesAccessConfig conf = new ThesAccessConfig(pathToConfig);
            _classifierProperties = conf.GetClassifierProperties(namedConfig, classifierName);

            var itemsCol = this._grid.DisplayLayout.Bands[0].Columns;

            var col = itemsCol.Add("PropertyName", "Имя поля");
            col.Width = 84;
            col.DataType = typeof(System.String);
            col.Header.VisiblePosition = 0;
            col.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            // DropDownList style limits the field cell to the entries of the value list built
            // below.
            col.Style = ColumnStyle.DropDownList;

            /***
             * Для построения перечня владельцев, выпадающего
             * в ячейке, используем ValueList.
             */
            this._grid.DisplayLayout.ValueLists.Add("PropertyName");
            // Filled with each classifier property name in enumeration order; this list is the
            // only choice the field column offers.
            ValueList vl = this._grid.DisplayLayout.ValueLists["PropertyName"];
            foreach (var property in _classifierProperties)
            {
                vl.ValueListItems.Add(property.PropertyName);
            }

            col.ValueList = vl;

            #region PropertyValueType
            col = itemsCol.Add("PropertyValueType", "Тип поля");
            col.Width = 77;
            col.DataType = typeof(System.String);
            // CellSelect makes a click select the type cell instead of opening an editor; the
            // cell-change handler writes its value when a field is picked.
            col.CellClickAction = CellClickAction.CellSelect;
            col.Header.VisiblePosition = 1;
            col.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            #endregion PropertyValueType
            #region ConditionType
            col = itemsCol.Add("Condition", "Условие");
            col.Width = 70;
            // Typed as ConditionType so the cell holds the enum member, while the value list below
            // supplies the text shown.
            col.DataType = typeof(ConditionType);
            col.Header.VisiblePosition = 2;
            col.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            col.Style = ColumnStyle.DropDownList;

            this._grid.DisplayLayout.ValueLists.Add("Condition");
            ValueList vl12 = this._grid.DisplayLayout.ValueLists["Condition"];
            foreach(var cond in Utils.AvailableConditions)
            {
                // Each entry pairs a condition value as the key with its text from
                // Utils.AvailableConditions; the DisplayText style shows only that text in the
                // cell.
                vl12.ValueListItems.Add(cond.Key, cond.Value);
            }
            vl12.DisplayStyle = ValueListDisplayStyle.DisplayText;
            col.ValueList = vl12;
            #endregion ConditionType
            #region PropertyValue
            col = itemsCol.Add("PropertyValue", "Значение");
            col.Width = 77;
            col.DataType = typeof(System.String);
            col.Header.VisiblePosition = 3;
            col.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            // The value column is the one freely typed cell: plain edit style, editing on click
            // and editing allowed.
            col.Style = ColumnStyle.Edit;
            col.CellClickAction = CellClickAction.Edit;
            col.CellActivation = Activation.AllowEdit;
            #endregion PropertyValue
        }

        /// <summary>
        /// Builds a filter from the row's four fields; the value is still the text the user typed
        /// and goes with its type name to Utils.CreateControlFilter.
        /// </summary>
        protected override IFilter ConvertInnerToOuter(DlgItem inner)
        {
            return Utils.CreateControlFilter(
                inner.PropertyName,
                inner.Condition,
                inner.PropertyValue,
                inner.PropertyValueType);
        }

        protected override DlgItem ConvertOuterToInner(IFilter outer)
        {
            // An empty In list may have no type name yet (the properties are read later); the row keeps "".
            string typeName = GetFilterValueTypeName(outer);
            // The value text comes from ConvertFilterValueToString; a non-empty type name passes
            // through Utils.ConvertTypeNameToANSI, the same conversion the cell-change handler
            // applies.
            return new DlgItem(
                outer.PropertyName,
                outer.Condition,
                ConvertFilterValueToString(outer),
                typeName.Length > 0 ? Utils.ConvertTypeNameToANSI(typeName) : "");
        }

        protected override DlgItem NewRow()
        {
            // A new row starts with Equal and empty strings, so ValidateForm rejects it until a
            // field and a value are entered.
            return new DlgItem("", ConditionType.Equal, "", "");
        }

        /// <summary>
        /// Turns the filter's value into the text shown in the value cell; the format depends on
        /// the condition.
        /// </summary>
        private string ConvertFilterValueToString(IFilter filter)
        {
            string value = "";

            switch (filter.Condition)
            {
                /***
                 * Для условий IS NULL (ConditionType.IsNull) 
                 * и IS NOT NULL (ConditionType.IsNotNull) 
                 * значение должно быть пустым.
                 */
                case ConditionType.IsNull:
                // Null checks carry no value, so the cell stays empty; ValidateForm accepts an
                // empty value for exactly these two conditions.
                case ConditionType.IsNotNull:
                    {
                        value = "";
                    }
                    break;

                /***
                 * Для списка значений ConditionType.In
                 * заключаем список в скобки.
                 */
                case ConditionType.In:
                    {
                        var fieldType = "";
                        foreach (var paramMemberValue in Utils.GetFilterValue<System.Collections.IEnumerable>(filter))
                        {
                            // The type name comes from the first element's runtime type, as
                            // Type.Name such as Int32, and is reused to format every element of
                            // the list.
                            if(fieldType.Length == 0)
                            {
                                fieldType = paramMemberValue.GetType().Name;
                            }

                            if (value.Length > 0)
                            {
                                value += ", ";
                            }
                            value += Utils.FormatFilterValue(paramMemberValue, fieldType);
                        }

                        // Example: two elements formatted as A and B give "(A, B)"; an empty list
                        // gives "()".
                        value = String.Format("({0})", value);
                    }
                    break;

                /***
                 * Для всех остальных условий строку сравнения, если 
                 * c ней что то произошло, форматируем по правилам написания sql кода.
                 * http://msdn.microsoft.com/en-us/library/b4ks605h(v=vs.71).aspx
                 */
                default:
                    {
                        // Reads the value as the filter's declared ValueType and formats it with
                        // that same type name.
                        value = Utils.FormatFilterValue(
                            Utils.GetFilterValue(filter.ValueType, filter),
                            filter.ValueType);
                    }
                    break;
            }

            return value;
        }

        /// <summary>
        /// Finds the type name for the value column. For ordinary conditions this is the declared
        /// ValueType. For In it is the first element's runtime type name. When the list is empty,
        /// it is the type of the classifier property whose name matches case-insensitively, or ""
        /// if none matches.
        /// </summary>
        private string GetFilterValueTypeName(IFilter filter)
        {
            string value = "";

            if (filter.Condition != ConditionType.In)
            {
                value = filter.ValueType;
            }
            else
            {
                var enumerator = Utils.GetFilterValue<System.Collections.IEnumerable>(filter).GetEnumerator();
                if (enumerator.MoveNext())
                {
                    value = enumerator.Current.GetType().Name;
                }
                else
                {
                    foreach (var property in _classifierProperties ?? new ClassifierPropertyDesc[0])
                    {
                        if (String.Compare(property.PropertyName, filter.PropertyName, true) == 0)
                        {
                            value = property.PropertyType;
                            break;
                        }
                    }
                }
            }

            return value;
        }

        void _grid_CellChange(object sender, CellEventArgs e)
        {
            // Reacts only to the field column. The first classifier property whose name equals the
            // cell text exactly, case-sensitively, writes its ANSI-converted type into the active
            // row's type cell; with no match the type is left as it was.
            if ("PropertyName" == e.Cell.Column.Key)
            {
                foreach (var classifierProperty in _classifierProperties)
                {
                    if (classifierProperty.PropertyName == e.Cell.Text && this._grid.ActiveRow != null)
                    {
                        this._grid.ActiveRow.Cells["PropertyValueType"].Value = Utils.ConvertTypeNameToANSI(classifierProperty.PropertyType);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Checks rows in grid order and stops at the first failure: that row is made active and
        /// selected, the message is shown and false is returned. Returns true only when every row
        /// has a field and also a value, except for IsNull and IsNotNull rows.
        /// </summary>
        protected override bool ValidateForm()
        {
            foreach (var row in this._grid.Rows)
            {
                var dlgItem = ((FilterFieldEditorDlg.DlgItem)row.ListObject);
                string errorMsg = "";
                if (dlgItem.PropertyName.Length == 0)
                {
                    errorMsg = "Требуется указать поле";
                }
                else if (dlgItem.PropertyValue.Length == 0 && dlgItem.Condition != ConditionType.IsNotNull && dlgItem.Condition != ConditionType.IsNull)
                {
                    errorMsg = "Требуется указать сравниваемое значение";
                }

                if (errorMsg.Length > 0)
                {
                    this._grid.ActiveRow = row;
                    this._grid.ActiveRow.Selected = true;
                    MessageBox.Show(errorMsg, "Проверка");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Row object bound to the grid. Its property names are the keys of the columns
        /// PrepareDialog adds, and its parameterless constructor satisfies the base dialog's new()
        /// constraint.
        /// </summary>
        public class DlgItem
        {
            public DlgItem()
            {
            }

            public DlgItem(string propertyName, ConditionType condition, string propertyValue, string propertyValueType)
            {
                this._propertyName = propertyName;
                this._condition = condition;
                this._propertyValue = propertyValue;
                this._propertyValueType = propertyValueType;
            }

            #region PropertyName
            private string _propertyName;
            /// <summary>
            /// Название свойства.
            /// </summary>
            public string PropertyName
            {
                set 
                {
                    _propertyName = value;
                }
                get 
                {
                    return _propertyName;
                }
            }
            #endregion PropertyName
            #region Condition
            private ConditionType _condition;
            /// <summary>
            /// Условие сравнения
            /// </summary>
            public ConditionType Condition
            {
                set
                {
                    _condition = value;
                }
                get
                {
                    return _condition;
                }
            }
            #endregion Condition
            #region PropertyValue
            private string _propertyValue;
            /// <summary>
            /// Значение фильтра.
            /// </summary>
            public string PropertyValue
            {
                set
                {
                    _propertyValue = value;
                }
                get
                {
                    return _propertyValue;
                }
            }
            #endregion
            #region PropertyValueType
            private string _propertyValueType;
            /// <summary>
            /// Тип значения фильтра.
            /// </summary>
            public string PropertyValueType
            {
                set
                {
                    _propertyValueType = value;
                }
                get
                {
                    return _propertyValueType;
                }
            }
            #endregion PropertyValueType
        }
    }
}
