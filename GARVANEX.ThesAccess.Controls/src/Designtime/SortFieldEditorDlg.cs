/*
 * Edits the sort order list in a grid: each row picks a field from the classifier's config and a
 * direction, and its position is kept as a hidden column. Items pass through unchanged in both
 * directions, and rows start sorted. New rows start with no field and ascending order, and the
 * form is rejected while any row still lacks a field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace GARVANEX.ThesAccess.Controls.Designtime
{
    /// <summary>
    /// Диалоговое окно редактора свойства Fetch-->Sorting
    /// </summary>
    class SortFieldEditorDlg : EditorBaseDialog<CommonComponents.ThesAccess.ISortOrder, CommonComponents.ThesAccess.ISortOrder>
    {
        public SortFieldEditorDlg(string wndCaption, string pathToConfig, string namedConfig, string classifierName, ICollection<CommonComponents.ThesAccess.ISortOrder> value)
            : base(wndCaption, pathToConfig, namedConfig, classifierName, value)
        {

            // Sorts by the items' own comparison so rows appear in sort position; the refresh then
            // redraws the grid in that order.
            this._list.Sort();
            _grid.Rows.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.FireInitializeRow);
        }

        #region Overrides of EditorBaseDialog

        /// <summary>
        /// Настройка колонок грида
        /// </summary>
        protected override void PrepareDialog(string pathToConfig, string namedConfig, string classifierName)
        {
            ColumnsCollection columns = _grid.DisplayLayout.Bands[0].Columns;
            UltraGridColumn col1 = columns.Add("PropertyName", "Имя поля");
            col1.DataType = typeof(string);
            col1.Header.VisiblePosition = 0;
            col1.Header.Appearance.TextHAlign = HAlign.Center;
            // A drop-down list limits the name to the fields the config knows for this classifier.
            col1.Style = ColumnStyle.DropDownList;

            //создаём список для выбора
            GARVANEX.ThesAccess.Controls.ThesAccessConfig configManager = new ThesAccessConfig(pathToConfig);
            System.Collections.Generic.IEnumerable<ClassifierPropertyDesc> lst = configManager.GetClassifierProperties(namedConfig, classifierName);
            _grid.DisplayLayout.ValueLists.Add("PropertyName");
            ValueList vl1 = _grid.DisplayLayout.ValueLists["PropertyName"];
            // Each item carries only the property name, which serves as both the value and the
            // shown text.
            foreach (ClassifierPropertyDesc prptDesc in lst)
            {
                vl1.ValueListItems.Add(prptDesc.PropertyName);
            }
            col1.ValueList = vl1;

            UltraGridColumn col2 = columns.Add("Direction", "Направление сортировки");
            col2.DataType = typeof(CommonComponents.ThesAccess.SortOrderDirection);
            col2.Header.VisiblePosition = 1;
            col2.Header.Appearance.TextHAlign = HAlign.Center;
            col2.Style = ColumnStyle.DropDownList;

            _grid.DisplayLayout.ValueLists.Add("SortOrder");
            ValueList vl2 = _grid.DisplayLayout.ValueLists["SortOrder"];
            // The grid stores the enum values; the texts are only what the user sees.
            vl2.ValueListItems.Add(CommonComponents.ThesAccess.SortOrderDirection.ASC, "По возрастанию");
            vl2.ValueListItems.Add(CommonComponents.ThesAccess.SortOrderDirection.DESC, "По убыванию");
            vl2.DisplayStyle = ValueListDisplayStyle.DisplayTextAndPicture;
            col2.ValueList = vl2;


            UltraGridColumn col3 = columns.Add("Order", "Порядковый номер поля в сортировке");
            col3.Header.VisiblePosition = 2;
            col3.DataType = typeof(int);
            // Order stays hidden and isn't edited here.
            col3.Hidden = true;
        }
        #endregion


        #region Converter Methods

        protected override CommonComponents.ThesAccess.ISortOrder ConvertInnerToOuter(CommonComponents.ThesAccess.ISortOrder inner)
        {
            // Inner and outer types are the same, so both conversions hand back the same instance
            // without copying.
            return inner;
        }

        protected override CommonComponents.ThesAccess.ISortOrder ConvertOuterToInner(CommonComponents.ThesAccess.ISortOrder outer)
        {
            return outer;
        }

        protected override CommonComponents.ThesAccess.ISortOrder NewRow()
        {
            // Starts with an empty field name, which ValidateForm rejects until a field is chosen.
            return new ControlSortOrder("", CommonComponents.ThesAccess.SortOrderDirection.ASC);
        }
        #endregion

        #region Validation Methods
        /// <summary>
        /// Метод проверяет все ли настройи ВЕРНЫ
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateForm()
        {
            // Stops at the first row with an empty field name, makes it the active row and shows a
            // message. The form counts as valid only when every row has a name, which includes the
            // case of no rows at all.
            foreach (UltraGridRow row in _grid.Rows)
            {
                CommonComponents.ThesAccess.ISortOrder clsProp = (CommonComponents.ThesAccess.ISortOrder)row.ListObject;
                if (clsProp.PropertyName.Length == 0)
                {
                    _grid.ActiveRow = row;
                    System.Windows.Forms.MessageBox.Show("Требуется указать поле сортировки", "Проверка");
                    return false;
                }
            }
            return true;
        }
        #endregion

    }

}
