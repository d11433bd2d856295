/*
 * Edits the multi-column sort of the first band of an UltraGrid. On Load it lists the band's
 * visible, non-group-by columns, each with a check box and a direction. The user checks columns,
 * moves them up or down and toggles their direction, and the final list order becomes the sort
 * priority. The direction is held only as the text of each row's second cell, and the grid is
 * untouched until OK runs ApplySort; Cancel closes with no changes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace CommonComponents.Navigator
{
    /// <summary>
    /// Форма настройки сортировки по нескольким колонкам таблицы
    /// </summary>
    public class frmSortInfo : Form
    {
        /// <summary>
        /// These texts are both shown to the user and compared by ToggleDirection and ApplySort, so
        /// they act as the direction state.
        /// </summary>
        private const string ASCENDING = "по возрастанию";
        private const string DESCENDING = "по убыванию";
        /// <summary>
        /// Captured once in the constructor, so the grid must already have at least one band at
        /// that point.
        /// </summary>
        private readonly UltraGridBand band;
        private readonly ListView listColumns = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true, HideSelection = false, MultiSelect = false };

        /// <summary>
        /// Создать форму сортировки для колонок первой полосы указанного грид контрола
        /// </summary>
        public frmSortInfo(UltraGrid grid)
        {
            band = grid.DisplayLayout.Bands[0];
            Text = "Настроить сортировку";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            Width = 420;
            Height = 360;
            listColumns.Columns.Add("Колонка", 220);
            listColumns.Columns.Add("Порядок", 140);
            listColumns.DoubleClick += (sender, e) => ToggleDirection();

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 100 };
            buttons.Controls.Add(CreateButton("Вверх", (sender, e) => MoveSelected(-1)));
            buttons.Controls.Add(CreateButton("Вниз", (sender, e) => MoveSelected(1)));
            buttons.Controls.Add(CreateButton("Порядок", (sender, e) => ToggleDirection()));
            // OK applies the sort through its Click handler and closes the form through its
            // DialogResult.
            Button ok = CreateButton("OK", (sender, e) => ApplySort());
            ok.DialogResult = DialogResult.OK;
            Button cancel = CreateButton("Отмена", null);
            cancel.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(listColumns);
            Controls.Add(buttons);
            // Filling on Load rather than in the constructor builds the list from the band's sort
            // as it stands when the form is loaded.
            Load += (sender, e) => FillColumns();
        }

        private static Button CreateButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, Width = 90 };
            if (click != null)
                button.Click += click;
            return button;
        }

        /// <summary>
        /// Сначала отсортированные колонки, затем остальные видимые колонки в порядке отображения
        /// </summary>
        private void FillColumns()
        {
            listColumns.Items.Clear();
            // OrderBy on a bool puts false first, so sorted columns come first, and within each
            // group columns follow their visible position. Example: A at position 0 unsorted, B at
            // 1 descending and C at 2 ascending are listed as B, C, A.
            foreach (UltraGridColumn column in band.Columns.Where(c => !c.Hidden && !c.IsGroupByColumn)
                .OrderBy(c => c.SortIndicator == SortIndicator.None).ThenBy(c => c.Header.VisiblePosition))
            {
                var item = new ListViewItem(column.Header.Caption) { Tag = column, Checked = column.SortIndicator != SortIndicator.None };
                // Unsorted columns start as ascending, which is the direction they get if the user
                // only ticks them.
                item.SubItems.Add(column.SortIndicator == SortIndicator.Descending ? DESCENDING : ASCENDING);
                listColumns.Items.Add(item);
            }
        }

        private void ToggleDirection()
        {
            foreach (ListViewItem item in listColumns.SelectedItems)
            {
                item.SubItems[1].Text = item.SubItems[1].Text == ASCENDING ? DESCENDING : ASCENDING;
                // Toggling also checks the row, so choosing a direction puts the column into the
                // sort.
                item.Checked = true;
            }
        }

        private void MoveSelected(int offset)
        {
            if (listColumns.SelectedItems.Count == 0)
                return;
            ListViewItem item = listColumns.SelectedItems[0];
            int index = item.Index + offset;
            // A move past either end does nothing, e.g. Up on the first row.
            if (index < 0 || index >= listColumns.Items.Count)
                return;
            listColumns.Items.Remove(item);
            listColumns.Items.Insert(index, item);
            // Reselecting the reinserted row keeps it the target of the next Up, Down or Order.
            item.Selected = true;
        }

        /// <summary>
        /// Сортировка по отмеченным колонкам в порядке списка; группировка не меняется
        /// </summary>
        private void ApplySort()
        {
            // Every listed column is removed first, so a column that was sorted but is now
            // unchecked loses its sort. Hidden and group-by columns are not listed, so they keep
            // theirs.
            foreach (ListViewItem item in listColumns.Items)
                band.SortedColumns.Remove((UltraGridColumn)item.Tag);
            // CheckedItems follows list order, so each column is added behind the ones above it,
            // and the top checked row becomes the primary sort.
            foreach (ListViewItem item in listColumns.CheckedItems)
                band.SortedColumns.Add((UltraGridColumn)item.Tag, item.SubItems[1].Text == DESCENDING);
        }
    }
}
