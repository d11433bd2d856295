/*
 * Sets up and drives the navigator's results grid. The layout handler hides every column and
 * passes those named in conditionList to PrepareHeader. The row handler adds tooltips, and the
 * mouse, key and menu handlers sort, group, summarize, fix and check rows. A row counts as checked
 * when its row-selector image is set, and the checkedRows field mirrors that image; CheckRow is
 * the only code here that changes either one. ShowColumnHeaderMenu stores the clicked column in
 * currentColumn, and the column menu click handlers then act on that column. Summaries are keyed
 * as column key, underscore, summary type name, and that key ties the menu check marks to the
 * band's summaries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;

using Microsoft.Practices.ObjectBuilder;

using CommonComponents.Communication;
using CommonComponents.Communication.Infrastructure;
using CommonComponents.Shared;
using CommonComponents.Templates;
using CommonComponents.Templates.Types;
using CommonComponents.Uc.Cab;
using CommonComponents.Uc.Infrastructure;
using CommonComponents.Uc.Infrastructure.Interface;

namespace CommonComponents.Navigator
{
    public partial class ClientNavigatorControl : UserControl
    {
        #region GridResults Events
        /// <summary>
        /// Applies a fixed read-only, row-select setup to band 0. The column moving, fixed header,
        /// fixed row and other options come from currentRequestPresentation.DisplayLayout.
        /// </summary>
        private void gridResults_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {            
            // Only band 0's Override is configured here; the e.Layout settings below apply to the
            // whole layout.
            UltraGridOverride layoutProperties = e.Layout.Bands[0].Override;
            DisplayLayoutType layoutSettings = currentRequestPresentation.DisplayLayout;

            gridResults.DisplayLayout.ViewStyle = ViewStyle.MultiBand;
            // Adding, deleting and editing are off, and a click selects the whole row, so the grid
            // only displays data; check marks are kept separately as row-selector images.
            layoutProperties.AllowAddNew = AllowAddNew.No;
            layoutProperties.AllowDelete = DefaultableBoolean.False;
            layoutProperties.AllowUpdate = DefaultableBoolean.False;
            layoutProperties.CellClickAction = CellClickAction.RowSelect;

            layoutProperties.MergedCellContentArea = MergedCellContentArea.VirtualRect;
            // Group-by rows start expanded, and a column used for grouping stays visible among the
            // data columns.
            layoutProperties.GroupByRowInitialExpansionState = GroupByRowInitialExpansionState.Expanded;
            layoutProperties.GroupByColumnsHidden = DefaultableBoolean.False;

            layoutProperties.WrapHeaderText = DefaultableBoolean.True;
            e.Layout.GroupByBox.Hidden = true;
            // Columns auto-size to fit all rows of the band, and resizing a column or row applies
            // to the entire column or row.
            layoutProperties.ColumnAutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
            layoutProperties.ColumnSizingArea = ColumnSizingArea.EntireColumn;
            layoutProperties.RowSizing = RowSizing.AutoFree;
            layoutProperties.RowSizingArea = RowSizingArea.EntireRow;

            // Columns can be moved only within band 0, and only when the presentation allows it;
            // fixed headers and the fixed-row pin button follow the same settings object.
            layoutProperties.AllowColMoving = layoutSettings.AllowColMoving ? AllowColMoving.WithinBand : AllowColMoving.NotAllowed;

            e.Layout.UseFixedHeaders = layoutSettings.AllowFixedHeaders;
            layoutProperties.FixedCellSeparatorColor = SystemColors.ActiveBorder;
            layoutProperties.FixedHeaderAppearance.ForeColor = SystemColors.Highlight;
            layoutProperties.FixedRowIndicator = layoutSettings.AllowFixedRows ? FixedRowIndicator.Button : FixedRowIndicator.None;
            // Fixed rows are pinned at the top and shown on a light yellow background.
            layoutProperties.FixedRowStyle = FixedRowStyle.Top;
            layoutProperties.FixedRowAppearance.BackColor = Color.LightYellow;
            layoutProperties.FixedRowCellAppearance.ForeColor = SystemColors.Highlight;
            layoutProperties.FixedRowSelectorAppearance.BackColor = SystemColors.ActiveBorder;

            // The two flags are combined, so the raised separator appears both at the summary row
            // and at the headers.
            layoutProperties.SpecialRowSeparator = SpecialRowSeparator.SummaryRow;
            layoutProperties.SpecialRowSeparator |= SpecialRowSeparator.Headers;
            layoutProperties.SpecialRowSeparatorAppearance.BackColor = SystemColors.Highlight;
            layoutProperties.BorderStyleSpecialRowSeparator = UIElementBorderStyle.RaisedSoft;
            layoutProperties.SpecialRowSeparatorHeight = 3;

            layoutProperties.RowSelectors = DefaultableBoolean.True;
            layoutProperties.RowSelectorHeaderStyle = RowSelectorHeaderStyle.SeparateElement;

            // Row filtering is turned off for band 0 at this point; the filter UI type and
            // clear-button location only take effect where filtering is enabled.
            layoutProperties.AllowRowFiltering = DefaultableBoolean.False;
            layoutProperties.FilterUIType = FilterUIType.Default;
            layoutProperties.FilterClearButtonLocation = FilterClearButtonLocation.Row;

            // Summaries show in group-by row footers and in a fixed area at the top, with cyan
            // footers and no footer caption.
            layoutProperties.SummaryDisplayArea = SummaryDisplayAreas.GroupByRowsFooter | SummaryDisplayAreas.TopFixed;
            layoutProperties.SummaryFooterCaptionVisible = DefaultableBoolean.False;
            layoutProperties.BorderStyleSummaryValue = UIElementBorderStyle.Solid;
            layoutProperties.SummaryFooterSpacingBefore = 3;
            layoutProperties.SummaryFooterSpacingAfter = 3;
            layoutProperties.SummaryFooterAppearance.BackColor = Color.Cyan;

            // Multi-cell operations are limited to copying, which mnuColCopy_Click triggers
            // through PerformAction.
            layoutProperties.AllowMultiCellOperations = AllowMultiCellOperation.Copy;

            ColumnsCollection columns = e.Layout.Bands[0].Columns;

            // The headline table is reset before the column loop, so anything added to it during
            // the loop starts from an empty two-column table.
            PrepareHeadline();

            // Every column is hidden first; only columns named in conditionList are passed to
            // PrepareHeader, so a data column with no matching setting stays hidden unless
            // PrepareHeader shows it.
            foreach (UltraGridColumn c in columns)
            {
                c.Hidden = true;
            }

            foreach (DisplaySettings ds in conditionList)
            {
                // A setting whose name has no column in band 0 is skipped instead of failing on
                // the indexer.
                if (columns.Exists(ds.Name))
                {
                    PrepareHeader(columns[ds.Name], ds);
                }
            }

            // The headline panel is shown only if at least one control was added to it during the
            // loop above.
            tlpHeadline.Visible = tlpHeadline.Controls.Count > 0;

            // Sets the text template for group-by row descriptions through the static
            // Resources.Customizer; the grid fills the bracketed placeholders with the column
            // caption, the group value and the row count.
            Infragistics.Win.UltraWinGrid.Resources.Customizer.SetCustomizedString(
                "LDR_Layout_mask", "[caption] : [value] (записей: [count])");

            // Walks the grid's key mappings and strips Space from every mapping whose action
            // toggles cell or row selection.
            foreach (GridKeyActionMapping keyActionMapping in gridResults.KeyActionMappings)
            {
                switch (keyActionMapping.ActionCode)
                {
                    case UltraGridAction.ToggleCellSel:
                    case UltraGridAction.ToggleRowSel:
                        // Masking out Space clears the Space bit from the key, so the grid's own
                        // toggle-selection no longer fires on Space; Space is handled in
                        // gridResults_KeyUp, which inverts the check marks instead.
                        keyActionMapping.KeyCode = keyActionMapping.KeyCode & ~Keys.Space;
                        break;
                }
            }
        }

        /// <summary>
        /// Runs for each row as it is initialized and gives tooltips to the cells named by
        /// categoryList and headerAppearanceList. The lookup e.Row.Cells[ds.Name] expects each such
        /// setting to name a column of the row.
        /// </summary>
        private void gridResults_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            UltraGridCell cell;
            string val;
            foreach (DisplaySettings ds in categoryList)
            {
                //ToolTip оформляем только для категорий, хотя вообще-то можно и для других столбцов тоже
                cell = e.Row.Cells[ds.Name];
                if (cell.Value != null)
                {
                    val = cell.Value.ToString();
                    // A tooltip is set only when the cell text is a key of CategoryInfo; for
                    // example, a cell holding "7" whose entry has Caption "Open" and Id 7 gets
                    // "Open (7)".
                    if (ds.CategoryInfo.ContainsKey(val))
                    {
                        cell.ToolTipText = string.Format("{0} ({1})", ds.CategoryInfo[val].Caption, ds.CategoryInfo[val].Id);
                    }
                }
            }

            foreach (DisplaySettings ds in headerAppearanceList)
            {
                cell = e.Row.Cells[ds.Name];
                if (cell.Value != null)
                {
                    val = cell.Value.ToString();
                    // GetHeaderAppearanceCaption returns null when no appearance item matches, and
                    // the cell is then left with no tooltip text.
                    cell.ToolTipText = GetHeaderAppearanceCaption(ds, val);
                }
            }
        }

        /// <summary>
        /// Searches ds.Appearance in order, comparing each item's Value with the cell text by
        /// ordinal string equality; the first match wins, and null means there was no match.
        /// </summary>
        private string GetHeaderAppearanceCaption(DisplaySettings ds, string value)
        {
            foreach (HeaderAppearanceType item in ds.Appearance)
            {
                if (item.Value == value)
                    return item.Caption;
            }
            return null;
        }

        /// <summary>
        /// Hit-tests the mouse position and walks up from the element found to a known ancestor
        /// type. Each branch returns after its action, so the order of the tests decides which
        /// action wins.
        /// </summary>
        private void gridResults_MouseUp(object sender, MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y);
            UIElement clickedElement = this.gridResults.DisplayLayout.UIElement.ElementFromPoint(point);

            // Not on a rows.
            //
            if (clickedElement == null)
                return;

            UIElement eltColHeader;

            // Process left mouse button.
            //
            if (e.Button == MouseButtons.Left)
            {
                // The fixed-row pin button is tested before the row selector, so a click on it
                // returns without touching check marks.
                eltColHeader = clickedElement.GetAncestor(typeof(FixedRowIndicatorUIElement));
                if (eltColHeader != null)
                {
                    return;
                }

                // A left click on any row selector inverts the check mark of every currently
                // selected row, not only the clicked one, and then refreshes the status count.
                eltColHeader = clickedElement.GetAncestor(typeof(RowSelectorUIElement));
                if (eltColHeader != null)
                {
                    foreach (UltraGridRow row in gridResults.Selected.Rows)
                    {
                        CheckRow(row, CheckStates.Invert);
                    }

                    ShowCheckedCountInStatus();
                    return;
                }

                // A left click on the header above the row selectors checks all rows, the same as
                // Ctrl+A.
                eltColHeader = clickedElement.GetAncestor(typeof(RowSelectorHeaderUIElement));
                if (eltColHeader != null)
                {
                    mnuRowSelectAll_Click(sender, e);
                    return;
                }
            }
            else 
            if(e.Button == MouseButtons.Right)
            {
                // A right click on a column header opens the column menu for that column.
                eltColHeader = clickedElement.GetAncestor(typeof(HeaderUIElement));
                if (eltColHeader != null)
                {
                    Infragistics.Win.UltraWinGrid.ColumnHeader col = (Infragistics.Win.UltraWinGrid.ColumnHeader)eltColHeader.SelectableItem;
                    ShowColumnHeaderMenu(col, point);
                    return;
                }

                // On a group-by row the menu opens for the column the group is based on, so
                // grouping, sorting and summaries can be changed from there.
                eltColHeader = clickedElement.GetAncestor(typeof(GroupByRowUIElement));
                if (eltColHeader != null)
                {
                    UltraGridGroupByRow group = (UltraGridGroupByRow)eltColHeader.SelectableItem;
                    Infragistics.Win.UltraWinGrid.ColumnHeader col = group.Column.Header;
                    ShowColumnHeaderMenu(col, point);
                    return;
                }

                // A right click on the row-selector header opens the check-mark menu, and a right
                // click on a data cell opens the operations menu; any other element does nothing.
                eltColHeader = clickedElement.GetAncestor(typeof(RowSelectorHeaderUIElement));
                if (eltColHeader != null)
                {
                    mnuRowSelector.Show(gridResults, point);
                    return;
                }

                eltColHeader = clickedElement.GetAncestor(typeof(CellUIElement));
                if (eltColHeader != null)
                {
                    mnuOperations.Show(gridResults, point);
                    return;
                }
            }
        }

        private void gridResults_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // Space is matched whatever modifiers are held, and it inverts the check marks of
                // the rows that CheckSelectedRows derives from selectedType.
                CheckSelectedRows(CheckStates.Invert);
            }
            else
            if ((e.KeyCode == Keys.A) && (e.Control))
            {
                mnuRowSelectAll_Click(sender, e);
            }
            else
            if ((e.KeyCode == Keys.D) && (e.Control))
            {
                mnuRowSelectNone_Click(sender, e);
            }
            else
            if ((e.KeyCode == Keys.I) && (e.Control))
            {
                mnuRowSelectInv_Click(sender, e);
            }
            else
            if ((e.KeyCode == Keys.F) && (e.Control))
            {
                mnuRowFixChecked_Click(sender, e);
            }
            else
            if ((e.KeyCode == Keys.G) && (e.Control))
            {
                mnuRowFixNone_Click(sender, e);
            }
            else
            if (e.KeyCode == Keys.F3)
            {
                mnuColSearch_Click(sender, e);
            }
        }

        /// <summary>
        /// Records the System.Type of the last selected kind of object (row, cell or column), which
        /// CheckSelectedRows reads to decide which rows a selection stands for.
        /// </summary>
        private void gridResults_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            selectedType = e.Type;
        }

        private void gridResults_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            //Это нужно, чтобы не раскрывалось стандартное Microsoft-овское сообщение об ошибке
            //отправки данных в грид и не отображался красный уголок в ячейке
            e.RaiseErrorEvent = false;
            //Это нужно, чтобы прекратить режим редактирования ячейки в случае, когда в нее вводились недопустимые данные
            //(в противном случае во время фильтрации показывается курсор и ячейка находится в режиме редактирования)
            e.StayInEditMode = false;
        }

        private void gridResults_CellChange(object sender, CellEventArgs e)
        {
            // When a filter-row cell is emptied, the filter conditions for that column key are
            // cleared in every band, not only the cell's own band, and then all check marks are
            // removed.
            if (e.Cell.IsFilterRowCell && e.Cell.Text == String.Empty)
            {
                foreach (UltraGridBand band in gridResults.DisplayLayout.Bands)
                {
                    foreach (ColumnFilter filter in band.ColumnFilters)
                    {
                        if (filter.Column.Key == e.Cell.Column.Key) filter.ClearFilterConditions();
                    }
                }
                mnuRowSelectNone_Click(this, null);
            }
        }

        private void gridResults_AfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
        {
            // Any change to the row filter unchecks every row, so the checked list starts empty
            // after each filter change.
            mnuRowSelectNone_Click(this, null);
        }
        #endregion

        #region Selector and checkbox menus

        /// <summary>
        /// Checks every row when band 0 has no column filters; otherwise it checks only the rows
        /// that pass the filter, skipping group-by rows. Rows that are already checked stay
        /// checked.
        /// </summary>
        private void mnuRowSelectAll_Click(object sender, EventArgs e)
        {
            UltraGridRow[] rows;

            if (gridResults.DisplayLayout.Bands[0].ColumnFilters.Count == 0)
                rows = (UltraGridRow[])gridResults.Rows.All;
            else
                rows = gridResults.Rows.GetFilteredInNonGroupByRows();

            foreach (UltraGridRow row in rows)
            {
                CheckRow(row, CheckStates.Checked);
            }

            ShowCheckedCountInStatus();

        }

        private void mnuRowSelectNone_Click(object sender, EventArgs e)
        {
            // Iterates backwards because unchecking removes the row from checkedRows: a forward
            // index loop would skip rows, and a foreach would throw on the changed list.
            for (int i = checkedRows.Count - 1; i >= 0; i--)
            {
                CheckRow(checkedRows[i], CheckStates.Unchecked);
            }

            ShowCheckedCountInStatus();
        }

        /// <summary>
        /// Chooses rows the same way as mnuRowSelectAll_Click, but flips each row's check state.
        /// </summary>
        private void mnuRowSelectInv_Click(object sender, EventArgs e)
        {
            UltraGridRow[] rows;

            if (gridResults.DisplayLayout.Bands[0].ColumnFilters.Count == 0)
                rows = (UltraGridRow[])gridResults.Rows.All;
            else
                rows = gridResults.Rows.GetFilteredInNonGroupByRows();

            foreach (UltraGridRow row in rows)
            {
                CheckRow(row, CheckStates.Invert);
            }

            ShowCheckedCountInStatus();


        }

        /// <summary>
        /// Pins every checked row to the top; checkedRows is only read here, so the foreach is not
        /// disturbed.
        /// </summary>
        private void mnuRowFixChecked_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in checkedRows)
            {
                row.Fixed = true;
            }
        }

        private void mnuRowFixNone_Click(object sender, EventArgs e)
        {
            // Unpins all rows of the grid's root row collection and leaves check marks unchanged.
            gridResults.DisplayLayout.Rows.FixedRows.Clear();
        }

        #endregion

        #region ColumnHeader menu

        /// <summary>
        /// Stores the column in currentColumn for the menu click handlers. It then sets each item's
        /// checked and enabled state from the column and from the presentation's layout flags, and
        /// shows the menu at the click point. It returns without a menu when the header has no
        /// column.
        /// </summary>
        private void ShowColumnHeaderMenu(Infragistics.Win.UltraWinGrid.ColumnHeader colHeader, Point point)
        {
            currentColumn = colHeader.Column;

            if (currentColumn == null)
                return;

            // Exactly one of the three sort items ends up checked, matching the column's sort
            // indicator.
            mnuColSortAsc.Checked = currentColumn.SortIndicator == SortIndicator.Ascending;
            mnuColSortDesc.Checked = currentColumn.SortIndicator == SortIndicator.Descending;
            mnuColSortRemove.Checked = currentColumn.SortIndicator == SortIndicator.None;

            mnuColSearch.Enabled = gridResults.Rows.Count > 0;
            // Merging is enabled by the AllowCheckRows flag. Merge and group-by show as checked
            // only when their items are enabled.
            mnuColMerge.Enabled = currentRequestPresentation.DisplayLayout.AllowCheckRows;
            mnuColMerge.Checked = mnuColMerge.Enabled && (currentColumn.MergedCellStyle == MergedCellStyle.Always);
            mnuColGroupBy.Enabled = currentRequestPresentation.DisplayLayout.AllowGroupBy;
            mnuColGroupBy.Checked = mnuColGroupBy.Enabled && currentColumn.IsGroupByColumn;

            mnuColSummary.Enabled = currentRequestPresentation.DisplayLayout.AllowSummaries;

            mnuColName.Text = GetColumnCaption(currentColumn);
            // Each call builds a new bold Font from the item's current font.
            mnuColName.Font = new Font(mnuColName.Font, FontStyle.Bold);

            // Keys follow the AddSummary pattern: for example, column "Amount" with Sum gives
            // "Amount_Sum". Each summary item is checked when a summary with its key exists in the
            // band.
            string key = currentColumn.Key + "_" + SummaryType.Count.ToString();
            mnuColSummaryCount.Checked = currentColumn.Band.Summaries.Exists(key);

            key = currentColumn.Key + "_" + SummaryType.Sum.ToString();
            mnuColSummarySum.Checked = currentColumn.Band.Summaries.Exists(key);

            key = currentColumn.Key + "_" + SummaryType.Maximum.ToString();
            mnuColSummaryMax.Checked = currentColumn.Band.Summaries.Exists(key);

            key = currentColumn.Key + "_" + SummaryType.Minimum.ToString();
            mnuColSummaryMin.Checked = currentColumn.Band.Summaries.Exists(key);

            key = currentColumn.Key + "_" + SummaryType.Average.ToString();
            mnuColSummaryAvg.Checked = currentColumn.Band.Summaries.Exists(key);

            mnuColumnHeader.Show(gridResults, point);
        }

        /// <summary>
        /// Replaces the band's sort list with this column alone, ascending and not grouped.
        /// Group-by columns are also kept in SortedColumns (see mnuColGroupBy_Click), so clearing
        /// the list drops existing grouping too.
        /// </summary>
        private void mnuColSortAsc_Click(object sender, EventArgs e)
        {
            if (currentColumn != null)
            {
                currentColumn.Band.SortedColumns.Clear();
                currentColumn.Band.SortedColumns.Add(currentColumn, false, false);
            }
        }

        private void mnuColSortDesc_Click(object sender, EventArgs e)
        {
            if (currentColumn != null)
            {
                currentColumn.Band.SortedColumns.Clear();
                // Same as the ascending handler, with the descending flag set.
                currentColumn.Band.SortedColumns.Add(currentColumn, true, false);
            }
        }

        /// <summary>
        /// Removes only this column from the sort and ignores a column that is not sorted; when no
        /// sorted column remains, ResetDataView is called.
        /// </summary>
        private void mnuColSortRemove_Click(object sender, EventArgs e)
        {
            if (currentColumn != null)
            {
                if (currentColumn.Band.SortedColumns.Contains(currentColumn))
                {
                    currentColumn.Band.SortedColumns.Remove(currentColumn);

                    if (currentColumn.Band.SortedColumns.Count == 0)
                    {
                        ResetDataView();
                    }
                }
            }
        }

        private void mnuColSummaryCount_Click(object sender, EventArgs e)
        {
            SetSummaryOperation(currentColumn, SummaryType.Count);
        }

        private void mnuColSummarySum_Click(object sender, EventArgs e)
        {
            SetSummaryOperation(currentColumn, SummaryType.Sum);
        }

        private void mnuColSummaryMin_Click(object sender, EventArgs e)
        {
            SetSummaryOperation(currentColumn, SummaryType.Minimum);
        }

        private void mnuColSummaryMax_Click(object sender, EventArgs e)
        {
            SetSummaryOperation(currentColumn, SummaryType.Maximum);
        }

        private void mnuColSummaryAvg_Click(object sender, EventArgs e)
        {
            SetSummaryOperation(currentColumn, SummaryType.Average);
        }

        /// <summary>
        /// Toggles a single summary: an existing key removes it and a missing key adds it, so two
        /// clicks on the same item return the band to where it started.
        /// </summary>
        private void SetSummaryOperation(UltraGridColumn column, SummaryType summaryType)
        {
            string key = column.Key + "_" + summaryType.ToString();
            if (column.Band.Summaries.Exists(key))
            {
                RemoveSummary(column, summaryType);
            }
            else
            {
                AddSummary(column, summaryType);
            }
        }

        /// <summary>
        /// Removes every summary whose source column is currentColumn, whatever its type.
        /// </summary>
        private void mnuColSummaryRemove_Click(object sender, EventArgs e)
        {
            RemoveSummary(currentColumn);
        }

        private void mnuColSummaryClear_Click(object sender, EventArgs e)
        {
            // Clears all summaries in the band, including those of other columns.
            currentColumn.Band.Summaries.Clear();
        }

        /// <summary>
        /// The check mark is flipped first and then sets the column's merge style to Always or
        /// Never.
        /// </summary>
        private void mnuColMerge_Click(object sender, EventArgs e)
        {
            mnuColMerge.Checked = !mnuColMerge.Checked;
            currentColumn.MergedCellStyle = mnuColMerge.Checked ? MergedCellStyle.Always : MergedCellStyle.Never;
        }

        /// <summary>
        /// Group-by is toggled through the band's SortedColumns. Removing the column ungroups it,
        /// and adding it with the group-by flag groups it in ascending order.
        /// </summary>
        private void mnuColGroupBy_Click(object sender, EventArgs e)
        {
            if (currentColumn.IsGroupByColumn)
            {
                currentColumn.Band.SortedColumns.Remove(currentColumn);
            }
            else
            {
                currentColumn.Band.SortedColumns.Add(currentColumn, false, true);
            }
        }

        /// <summary>
        /// Copying runs only when PrepareClipboardOperations returns true; the grid's Copy action
        /// is allowed by the AllowMultiCellOperations setting made in the layout handler.
        /// </summary>
        private void mnuColCopy_Click(object sender, EventArgs e)
        {
            if(PrepareClipboardOperations())
                gridResults.PerformAction(UltraGridAction.Copy);
        }

        #endregion

        #region Summaries
        /// <summary>
        /// Builds the summary under the key column.Key + "_" + type, first removing any summary
        /// with that key so none is duplicated. The text is the caption from GetSummaryCaption
        /// followed by ": {0}", so a sum of 1500 shows that caption, a colon and 1500.
        /// </summary>
        private void AddSummary(UltraGridColumn column, SummaryType summaryType)
        {
            UltraGridBand band = column.Band;

            string key = column.Key + "_" + summaryType.ToString();
            if (band.Summaries.Exists(key))
            {
                band.Summaries.Remove(band.Summaries[key]);
            }
            SummarySettings ss = band.Summaries.Add(key, summaryType, column);

            ss.DisplayFormat = GetSummaryCaption(summaryType) + ": {0}";
            ss.SummaryPosition = SummaryPosition.Right;
            ss.Appearance.TextHAlign = HAlign.Right;
            ss.Appearance.ForeColor = Color.DarkBlue;
            ss.Appearance.BackColor = SystemColors.InactiveCaptionText;
        }

        /// <summary>
        /// Maps the five summary types offered by the menu to their display captions. Any other
        /// type gets an empty string, which leaves the DisplayFormat as ": {0}".
        /// </summary>
        private string GetSummaryCaption(SummaryType summaryType)
        {
            switch (summaryType)
            {
                case SummaryType.Count:
                    return "количество";
                case SummaryType.Maximum:
                    return "максимум";
                case SummaryType.Minimum:
                    return "минимум";
                case SummaryType.Sum:
                    return "сумма";
                case SummaryType.Average:
                    return "среднее";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Removes one summary by key; SetSummaryOperation calls this only after Exists has
        /// confirmed the key.
        /// </summary>
        private void RemoveSummary(UltraGridColumn column, SummaryType summaryType)
        {
            string key = column.Key + "_" + summaryType.ToString();
            SummarySettings ss = column.Band.Summaries[key];
            column.Band.Summaries.Remove(ss);
        }

        private void RemoveSummary(UltraGridColumn column)
        {
            // Keys are collected first and removed in a second loop, because removing items while
            // enumerating Summaries would change the collection being walked.
            List<string> summaries = new List<string>();
            foreach (SummarySettings ss in column.Band.Summaries)
            {
                if (ss.SourceColumn == column)
                {
                    summaries.Add(ss.Key);
                }
            }

            foreach (string s in summaries)
            {
                column.Band.Summaries.Remove(column.Band.Summaries[s]);
            }
        }


        #endregion

        #region Select, Check
        /// <summary>
        /// Collects rows from the current selection according to selectedType and applies the given
        /// state to each one. The local list shadows the checkedRows field, which CheckRow still
        /// updates.
        /// </summary>
        private void CheckSelectedRows(CheckStates state)
        {
            List<UltraGridRow> checkedRows = new List<UltraGridRow>();

            if (selectedType == typeof(UltraGridRow))
            {
                foreach (UltraGridRow row in gridResults.Selected.Rows)
                {
                    checkedRows.Add(row);
                }
            }

            if (selectedType == typeof(UltraGridColumn))
            {
                // A column selection stands for every row in the top-level row collection.
                if (gridResults.Selected.Columns.Count != 0)
                {
                    checkedRows.AddRange(gridResults.Rows);
                }
            }

            if (selectedType == typeof(UltraGridCell))
            {
                foreach (UltraGridCell cell in gridResults.Selected.Cells)
                {
                    // A row with several selected cells is added only once, so Invert flips it
                    // once rather than once per cell.
                    if (!checkedRows.Contains(cell.Row))
                    {
                        checkedRows.Add(cell.Row);
                    }
                };
            }

            foreach (UltraGridRow row in checkedRows)
            {
                CheckRow(row, state);
            }

            ShowCheckedCountInStatus();
        }

        /// <summary>
        /// The row-selector image is the check mark, and checkedRows is kept in step with it.
        /// Checked and Unchecked can be applied repeatedly without changing the result, and Invert
        /// reads the image to choose between them.
        /// </summary>
        private void CheckRow(UltraGridRow row, CheckStates state)
        {
            switch (state)
            {
                case CheckStates.Invert:
                    if (row.RowSelectorAppearance.Image == null)
                        CheckRow(row, CheckStates.Checked);
                    else
                        CheckRow(row, CheckStates.Unchecked);
                    break;

                case CheckStates.Unchecked:
                    row.RowSelectorAppearance.Image = null;
                    if (checkedRows.Contains(row))
                    {
                        checkedRows.Remove(row);
                    }
                    break;

                case CheckStates.Checked:
                    // The image is fetched by resource name each time a row is checked.
                    row.RowSelectorAppearance.Image = GetImageFromResource("imgRowSelect_16_1");
                    if (!checkedRows.Contains(row))
                    {
                        checkedRows.Add(row);
                    }
                    break;
            }
        }

        private void ShowCheckedCountInStatus()
        {
            // Uses the full row count when there are no column filters and the filtered-in count
            // otherwise. For example, 120 rows with 3 checked gives the count message with 120
            // plus the selected part with 3; with none checked, the selected part is left off.
            long rowCount = gridResults.DisplayLayout.Bands[0].ColumnFilters.Count == 0 ?
                        gridResults.Rows.Count : gridResults.Rows.FilteredInRowCount;

            string message = string.Format("Количество записей: {0}", rowCount);

            if (checkedRows.Count > 0)
            {
                message += string.Format(" (выбрано  {0})", checkedRows.Count);
            }

            SetStatusBarInfo(message);
        }

        #endregion

        #region Headlines
        /// <summary>
        /// Empties the headline table and sets it to two columns, for labels and values, with zero
        /// rows, ready for AddToHeadline calls.
        /// </summary>
        public void PrepareHeadline()
        {
            tlpHeadline.Controls.Clear();
            tlpHeadline.RowStyles.Clear();
            tlpHeadline.ColumnCount = 2;
            tlpHeadline.RowCount = 0;

        }

        /// <summary>
        /// Adds a caption label and a read-only text box bound to the member setting.Name of the
        /// grid's DataSource, so the box follows the data source's current item. The control names
        /// are built from the setting name with label and text prefixes.
        /// </summary>
        public void AddToHeadline(DisplaySettings setting)
        {
            Label lab = new Label();
            lab.Name = "label" + setting.Name;
            lab.Text = setting.Caption;
            lab.TextAlign = ContentAlignment.MiddleLeft;
            lab.AutoSize = true;
            lab.Dock = DockStyle.Fill;

            TextBox tb = new TextBox();
            tb.Dock = DockStyle.Fill;
            tb.Name = "text" + setting.Name;
            tb.ReadOnly = true;
            tb.DataBindings.Add("Text", gridResults.DataSource, setting.Name);

            // RowCount is raised before the controls are added, and the label and box are placed
            // at that new count as their row index, with a default RowStyle.
            tlpHeadline.RowCount++;
            tlpHeadline.RowStyles.Add(new RowStyle());
            tlpHeadline.Controls.Add(lab, 0, tlpHeadline.RowCount);
            tlpHeadline.Controls.Add(tb, 1, tlpHeadline.RowCount);
        }

        #endregion
    }
}
