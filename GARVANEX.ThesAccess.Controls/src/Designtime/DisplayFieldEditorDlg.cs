/*
 * Edits a list of display fields in a grid where only visibility and caption source can change,
 * and captions can come from the classifier's config. The constructor loads that classifier's
 * property list, fills captions for config-sourced fields and locks their caption cells. It then
 * hooks AfterCellUpdate, so a later change of source either unlocks the caption or reloads it and
 * locks it. Visibility is carried as a flag inside the dialog and turned back into a column width
 * on the way out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace GARVANEX.ThesAccess.Controls.Designtime
{
    /// <summary>
    /// Диалоговое окно редактора свойства Fetch-->DisplayFields
    /// </summary>
    class DisplayFieldEditorDlg : EditorBaseDialog<DisplayFieldEditorDlg.DlgItem, ControlDisplayField>
    {
        /// <summary>
        /// Dialog row type that adds a Visible flag derived from the width, because the grid shows
        /// a checkbox instead of the width.
        /// </summary>
        public class DlgItem : ControlDisplayField
        {
            private bool _visible;

            #region Major properties
            public bool Visible
            {
                get { return _visible; }
                set { _visible = value; }
            }
            #endregion

            public DlgItem(string propertyName, string columnCaption, int columnWidth, CaptionSource captionSource)
                : base(propertyName, columnCaption, columnWidth, captionSource)
            {
                // A negative width means hidden: 120 or 0 gives Visible true, and -1 gives false.
                _visible = columnWidth >= 0;
            }
        }
        /// <summary>
        /// Property descriptions read from the config. GetPropertyCaption searches them, so this
        /// must be set before any caption lookup.
        /// </summary>
        IEnumerable<ClassifierPropertyDesc> _allFields;

        public DisplayFieldEditorDlg(string wndCaption, string pathToConfig, string namedConfig, string classifierName, ICollection<ControlDisplayField> value)
            : base(wndCaption, pathToConfig, namedConfig, classifierName, value)
        {
            ThesAccessConfig configManager = new ThesAccessConfig(pathToConfig);
            _allFields = configManager.GetClassifierProperties(namedConfig, classifierName);

            //Получаем подпись для PropertyName, явл. источником заголовка и заполняем отобр
            foreach (DlgItem itm in _list)
            {
                // Only config-sourced captions are refreshed; manual captions stay as passed in.
                if (CaptionSource.Config == itm.ColumnCaptionSource)
                    itm.ColumnCaption = GetPropertyCaption(itm.PropertyName);
            }

            // Config-sourced captions are read-only, so their cells stay disabled until the source
            // is switched to Manual.
            foreach (UltraGridRow row in _grid.Rows)
            {
                if (CaptionSource.Config == (CaptionSource)row.Cells["ColumnCaptionSource"].Value)
                {
                    row.Cells["ColumnCaption"].Activation = Activation.Disabled;
                }
            }


            _grid.AfterCellUpdate += new CellEventHandler(_grid_AfterCellUpdate);
            // Refreshes the rows with InitializeRow so the grid shows the captions set on the list
            // items above.
            _grid.Rows.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.FireInitializeRow);
        }

        #region Local methods

        /// <summary>
        /// Находит заголовок свойства в списке получееных из конфига полей
        /// </summary>
        /// <param name="propertyName">Нужное имя свойства</param>
        /// <returns>Пустая строка, если поле не найдено</returns>
        private string GetPropertyCaption(string propertyName)
        {
            // Matching ignores case and stops at the first hit, so 'name' finds 'Name'. An unknown
            // property keeps this empty caption.
            string res = "";

            foreach (ClassifierPropertyDesc fld in this._allFields)
            {
                if (string.Compare(fld.PropertyName, propertyName, true) == 0)
                {
                    res = fld.ColumnCaption;
                    break;
                }
            }

            return res;
        }

        #endregion

        #region Overrides of EditorBaseDialog

        protected override void PrepareDialog(string pathToConfig, string namedConfig, string classifierName)
        {
            // Rows can't be added or removed: the field set stays the one passed in, and NewRow
            // returns null.
            _tsbNew.Enabled = _tsbDelete.Enabled = false;

            // The keys added here are the same keys the constructor and the cell handler look up.
            ColumnsCollection columns = _grid.DisplayLayout.Bands[0].Columns;

            UltraGridColumn col0 = columns.Add("Visible", "Видимость");
            col0.DataType = typeof(bool);
            col0.Header.VisiblePosition = 0;
            col0.Width = 55;
            col0.Header.Appearance.TextHAlign = HAlign.Center;
            col0.Style = ColumnStyle.CheckBox;
            col0.CellClickAction = CellClickAction.Edit;

            UltraGridColumn col1 = columns.Add("PropertyName", "Имя поля");
            col1.DataType = typeof(string);
            col1.Header.VisiblePosition = 1;
            col1.Width = 110;
            col1.Header.Appearance.TextHAlign = HAlign.Center;
            col1.Style = ColumnStyle.Default;
            col1.CellClickAction = CellClickAction.EditAndSelectText;
            // ActivateOnly lets the name be selected and copied but not edited.
            col1.CellActivation = Activation.ActivateOnly;

            UltraGridColumn col2 = columns.Add("ColumnCaptionSource", "Источник заголовка");
            col2.Width = 134;
            col2.DataType = typeof(CaptionSource);
            col2.Header.VisiblePosition = 2;
            col2.Header.Appearance.TextHAlign = HAlign.Center;
            col2.Style = ColumnStyle.DropDownList;

            // Maps each CaptionSource value to display text for the drop-down.
            _grid.DisplayLayout.ValueLists.Add("ColumnCaptionSource");
            ValueList vl = _grid.DisplayLayout.ValueLists["ColumnCaptionSource"];
            vl.ValueListItems.Add(CaptionSource.Config, "конфиг. файл");
            vl.ValueListItems.Add(CaptionSource.Manual, "вручную");
            vl.DisplayStyle = ValueListDisplayStyle.DisplayTextAndPicture;
            col2.ValueList = vl;

            UltraGridColumn col3 = columns.Add("ColumnCaption", "Заголовок");
            col3.DataType = typeof(string);
            col3.Header.VisiblePosition = 3;
            col3.Header.Appearance.TextHAlign = HAlign.Center;
            col3.Style = ColumnStyle.Edit;
            col3.CellClickAction = CellClickAction.Edit;

            UltraGridColumn col4 = columns.Add("ColumnWidth", "");
            col4.DataType = typeof(int);
            col4.Header.VisiblePosition = 4;
            // Width stays as a hidden column; visibility is edited through the Visible checkbox
            // instead.
            col4.Hidden = true;
        }

        #endregion

        #region Converter Methods
        protected override ControlDisplayField ConvertInnerToOuter(DisplayFieldEditorDlg.DlgItem inner)
        {
            // Visible maps to width 0 and hidden maps to -1, so the original width is not kept: a
            // field at 120 comes back at 0.
            return new ControlDisplayField(inner.PropertyName, inner.ColumnCaption, (inner.Visible ? 0 : -1), inner.ColumnCaptionSource);
        }

        protected override DisplayFieldEditorDlg.DlgItem ConvertOuterToInner(ControlDisplayField outer)
        {
            return new DlgItem(outer.PropertyName, outer.ColumnCaption, outer.ColumnWidth, outer.ColumnCaptionSource);
        }

        protected override DisplayFieldEditorDlg.DlgItem NewRow()
        {
            return null;
        }
        #endregion

        #region EventHandlers

        private void _grid_AfterCellUpdate(object sender, CellEventArgs e)
        {
            if ("ColumnCaptionSource" == e.Cell.Column.Key)
            {
                // Manual unlocks the caption for typing. Any other source replaces the caption
                // with the config one and locks it, so a typed caption is discarded, or left empty
                // if the property isn't in the config.
                if ((int)((CaptionSource)e.Cell.Value) == (int)CaptionSource.Manual)
                {
                    e.Cell.Row.Cells["ColumnCaption"].Activation = Activation.AllowEdit;
                }
                else
                {
                    e.Cell.Row.Cells["ColumnCaption"].Value = GetPropertyCaption((string)e.Cell.Row.Cells["PropertyName"].Value);
                    e.Cell.Row.Cells["ColumnCaption"].Activation = Activation.Disabled;
                }
            }
        }
        #endregion
    }

}
