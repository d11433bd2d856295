/*
 * Drives the settings grid, which shows one row per entry of conditionList and reads the entry for
 * a row by that row's index, so the grid rows and the list must stay in the same order. When a
 * compare value is edited, the code splits or collects the values, completes short dates,
 * validates them and adds them to a capped history. Mouse and key handlers open the operator menu
 * and the Visible header menu, and Alt+Up/Down reorders entries. Category values are edited
 * through a checked UltraCombo, and a cell button opens a secondary navigator in a child work
 * item. ResetConditionView rebinds the grid and then reapplies per-row state through
 * InitializeSettingRows.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Communication.Contract;
using CommonComponents.Navigator.Contract;
using CommonComponents.Templates;
using CommonComponents.Templates.Converters;
using CommonComponents.Templates.Query;

#endregion

namespace CommonComponents.Navigator
{
    /// <summary>
    /// Представляет элемент пользовательского интерфейса, осуществляющий отображение, 
    /// редактирование и фильтрацию данных бизнес-сервиса в отдельном окне.
    /// </summary>
    /// <remarks>
    /// Содержит в себе набор данных и свойства, характеризующие формат запроса к значениям таблицы,
    /// выполняет взаимодействия между бизнес-контейнером,
    /// средой пользовательского интерфейса и НСИ сервером, обрабатывает события и команды от пользователя,
    /// осуществляет связь связанных контролов, управляет их состоянием.
    /// </remarks>
    public partial class ClientNavigatorControl : UserControl
    {
        /// <summary>
        /// Acts only when the user leaves an ActiveCompareValue cell whose data changed. It builds
        /// the value list, stores it on the setting and validates it. Only values from a valid,
        /// non-category edit are added to the history.
        /// </summary>
        private void gridSettings_AfterExitEditMode(object sender, EventArgs e)
        {
            if (gridSettings.ActiveCell != null && gridSettings.ActiveCell.Column.Key == "ActiveCompareValue")
            {
                var cell = gridSettings.ActiveCell;
                if (!cell.DataChanged)
                    return;

                // The grid row index is used directly as the conditionList index.
                var setting = conditionList[cell.Row.Index];
                List<string> values;

                // Non-category values are split out of the cell text by SplitOperationValues.
                // Category values are the Id cells of the rows checked in the UltraCombo that
                // PrepareCategoryEditorControl attached to the cell.
                if (setting.TypeInfo.Name != "category")
                    values = SplitOperationValues(cell.Text);
                else
                {
                    var combo = (UltraCombo)cell.EditorControl;
                    values = new List<string>();
                    // If the cell has no editor control, the value list stays empty.
                    if (combo != null)
                    {
                        foreach (var row in combo.CheckedRows)
                        {
                            values.Add(row.Cells["Id"].Value.ToString());
                        }
                    }
                }

                if (setting.TypeInfo != null && setting.TypeInfo.Type == typeof(DateTime))
                {
                    // Short dates are completed from today before parsing. "15" (length 2) becomes
                    // "15.<month>.<year>", and "15.03" (length 5) becomes "15.03.<year>". Values
                    // of any other length are parsed as typed, and text that cannot be read is
                    // kept as it is for validation to reject.
                    for (var i = 0; i < values.Count; i++)
                    {
                        switch (values[i].Length)
                        {
                            case 2:
                                values[i] = String.Format("{0}.{1}.{2}",
                                values[i], DateTime.Today.Month, DateTime.Today.Year);
                                break;
                            case 5:
                                values[i] = String.Format("{0}.{1}",
                                    values[i], DateTime.Today.Year);
                                break;
                        }
                        // Each readable value is rewritten in the current culture's short date form. The
                        // joined result is written back to the cell, so the user sees the
                        // normalised text.
                        DateTime parsedDate;
                        if (DateTime.TryParse(values[i], out parsedDate))
                            values[i] = parsedDate.ToShortDateString();
                    }
                    cell.Value = JoinOperationValues(values);
                }

                // The values are assigned before validation because ValidateComparationValues
                // checks the setting itself. They remain assigned even when validation fails.
                setting.ActiveCompareValues = values;

                string errorMessage;
                // On failure the cell gets an exclamation image and red text, and an alert is
                // shown. The early return keeps invalid values out of the history.
                if (!ValidateComparationValues(setting, out errorMessage))
                {
                    //меняем вид контрола и выводим сообщение
                    cell.Appearance.Image = GetImageFromResource("imgExclamation");
                    cell.Appearance.ForeColor = Color.Red;
                    ShowAlert(setting.Caption, errorMessage, MessageCategory.Error);
                    return;
                }

                // Category selections never enter the history.
                if (setting.TypeInfo.Name == "category")
                    return;

                //заполенние и рефреш истории условий
                foreach (var item in values)
                {
                    // Each new value goes to the front of the history, and a value already present
                    // is neither moved nor added again. With a limit of 10, a full list of 10
                    // grows to 11 on insert, and the entry at index 10 (the oldest) is then
                    // removed.
                    if (!setting.CompareValuesHistory.Contains(item))
                    {
                        setting.CompareValuesHistory.Insert(0, item);
                        if (setting.CompareValuesHistory.Count > MAX_HISTORY_COUNT)
                            setting.CompareValuesHistory.RemoveAt(MAX_HISTORY_COUNT);
                    }
                }
            }
        }

        /// <summary>
        /// Hit-tests the released mouse point and moves the point to the bottom-left corner of the
        /// element under it, so any menu opens just below that cell or header.
        /// </summary>
        private void gridSettings_MouseUp(object sender, MouseEventArgs e)
        {
            var point = new Point(e.X, e.Y);
            var element = gridSettings.DisplayLayout.UIElement.ElementFromPoint(point);
            if (element == null)
                return;

            point = new Point(element.Rect.X, element.Rect.Y + element.Rect.Height);
            // A left click on the Visible column header sets Visible to true in every row.
            if (e.Button == MouseButtons.Left)
            {
                //показ меню visible
                var uiElement = element.GetAncestor(typeof(HeaderUIElement));
                if (uiElement != null)
                {
                    var header = (Infragistics.Win.UltraWinGrid.ColumnHeader)uiElement.SelectableItem;
                    if (header.Column.Key == "Visible")
                        SetColumnsVisibility(CheckStates.Checked);
                }
            }
            // A right click on an ActiveOperatorName cell makes it the only selected and active
            // cell and opens the operator menu below it. A right click on any other cell returns
            // at once, so the header check below runs only when the pointer is not over a cell.
            if (e.Button == MouseButtons.Right)
            {
                //показ меню варинтов оператора
                var uiElement = element.GetAncestor(typeof(CellUIElement));
                if (uiElement != null)
                {
                    var cell = (UltraGridCell)uiElement.SelectableItem;
                    if (cell == null || cell.Column.Key != "ActiveOperatorName")
                        return;

                    gridSettings.Selected.Cells.Clear();
                    cell.Selected = true;
                    cell.Activate();
                    ShowOperatorsMenu(cell, point);
                    return;
                }

                //показ меню visible
                uiElement = element.GetAncestor(typeof(HeaderUIElement));
                if (uiElement != null)
                {
                    var header = (Infragistics.Win.UltraWinGrid.ColumnHeader)uiElement.SelectableItem;
                    if (header != null && header.Column.Key == "Visible")
                        mnuVisible.Show(gridSettings, point);
                }
            }
        }

        /// <summary>
        /// Does nothing while secondaryNavigatorInfo is set. Otherwise it rebuilds the menu from
        /// the row's ConditionOperators in their enumeration order. Each item carries the operation
        /// Id as its Name and the cell as its Tag, which OnClickOperatorMenu reads back.
        /// </summary>
        private void ShowOperatorsMenu(UltraGridCell cell, Point point)
        {
            if (secondaryNavigatorInfo != null)
                return;

            var conditionIndex = 0;

            mnuOperators.Items.Clear();
            foreach (OperationInfo info in conditionList[cell.Row.Index].ConditionOperators.Values)
            {
                // A separator starts a new group whenever MaxOccursArguments differs from the
                // previous group's, and the first group is taken as 0. For operators with 0, 0, 1,
                // -1, the menu is a, b, separator, c, separator, d.
                if (info.MaxOccursArguments != conditionIndex)
                {
                    // A separator is added only if the last item is not already one, so the
                    // separator placed after the None item is not doubled.
                    if (mnuOperators.Items[mnuOperators.Items.Count - 1].GetType() != typeof(ToolStripSeparator))
                        mnuOperators.Items.Add(new ToolStripSeparator());
                    conditionIndex = info.MaxOccursArguments;
                }

                var item = new ToolStripMenuItem();
                item.Name = info.Id;
                item.Text = info.Caption;
                if (!string.IsNullOrEmpty(info.SmallImageKey))
                    item.Image = (Image)GetImageFromResource(info.SmallImageKey);
                item.Tag = cell;
                item.Click += OnClickOperatorMenu;
                mnuOperators.Items.Add(item);

                // The None operation is shown in grey text and is always followed by a separator.
                if (info.Id == OperationInfo.NoneOperation.Id)
                {
                    item.ForeColor = SystemColors.GrayText;
                    mnuOperators.Items.Add(new ToolStripSeparator());
                }
            }
            mnuOperators.Show(gridSettings, point);
        }

        /// <summary>
        /// Обработчик события выбора необходимого оператора для редактируемой ячейки.
        /// </summary>
        /// <param name="sender">Объект-отправитель</param>
        /// <param name="e">Данные события</param>
        private void OnClickOperatorMenu(object sender, EventArgs e)
        {
            var item = sender as ToolStripItem;
            if (item.Tag == null || item.Tag.GetType() != typeof(UltraGridCell))
                throw new InvalidOperationException("Ошибка применения условия. Невозможно определить реквизит.");
            var cell = (UltraGridCell)item.Tag;

            if (cell.Column.Key == "ActiveOperatorName")
            {
                var setting = conditionList[cell.Row.Index];
                if (setting.ConditionOperators.ContainsKey(item.Name))
                {
                    setting.SetActiveOperation(item.Name);
                    cell.Appearance.Image = item.Image;
                    // The compare value can be edited only when the chosen operator takes
                    // arguments, meaning MaxOccursArguments is above 0 or equals -1. Zero makes
                    // the cell NoEdit.
                    cell.Row.Cells["ActiveCompareValue"].Activation =
                        setting.ActiveOperator.MaxOccursArguments > 0 || setting.ActiveOperator.MaxOccursArguments == -1
                        ? Activation.AllowEdit
                        : Activation.NoEdit;
                }
            }
            // Refreshes the grid even when no operator was applied, so the new image and
            // activation are repainted.
            gridSettings.Refresh();
        }

        /// <summary>
        /// The clicked item's Tag must hold a CheckStates value, which is passed on to
        /// SetColumnsVisibility.
        /// </summary>
        private void OnClickVisibleMenu(object sender, EventArgs e)
        {
            var item = sender as ToolStripItem;
            SetColumnsVisibility((CheckStates)item.Tag);
        }

        /// <summary>
        /// Invert flips the Visible value of each row. Any other state sets every row to true when
        /// it is Checked and to false otherwise. Values are written directly, whatever each cell's
        /// Activation is.
        /// </summary>
        private void SetColumnsVisibility(CheckStates state)
        {
            foreach (var row in gridSettings.Rows)
            {
                if (state == CheckStates.Invert)
                    row.Cells["Visible"].Value = !(bool)row.Cells["Visible"].Value;
                else
                    row.Cells["Visible"].Value = state == CheckStates.Checked;
            }
        }

        /// <summary>
        /// While the user types in ActiveCompareValue, clearing the text sets the value to an empty
        /// string, so the cell holds an empty string from then on.
        /// </summary>
        private void gridSettings_CellChange(object sender, CellEventArgs e)
        {
            switch (e.Cell.Column.Key)
            {
                case "ActiveCompareValue":
                    if (string.IsNullOrEmpty(e.Cell.Text))
                        e.Cell.Value = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Проверяет корректно сть значений для операций отношения у реквизита.
        /// </summary>
        /// <param name="typeConverter">Контроллер, осуществляющий конвертацию значений типов.</param>
        /// <param name="typeInfo">Метаинформация типа реквизита.</param>
        /// <param name="conditionValue">Проверяемые значения.</param>
        /// <returns>Результат.</returns>
        private bool CheckSingleOperationValue(AbstractConverter typeConverter, TypeInfo typeInfo, string conditionValue)
        {
            object value;
            string stringValue;
            if (typeConverter.TryConvertShortValue(typeInfo, conditionValue, out value)
                && typeConverter.TryConvertToString(typeInfo, value, out stringValue))
                return true;

            return false;
        }

        /// <summary>
        /// Программная реализация команд навигатора: DowMove, UpMove.
        /// </summary>
        /// <param name="sender">Объект-отправитель</param>
        /// <param name="e">Данные события</param>
        private void gridSettings_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Alt)
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    var direction = e.KeyCode == Keys.Up ? -1 : 1;
                    if (gridSettings.Selected.Rows.Count > 0)
                    {
                        MoveSetting(gridSettings.Selected.Rows[0], direction, null);
                        return;
                    }
                    if (gridSettings.Selected.Cells.Count > 0)
                    {
                        MoveSetting(gridSettings.Selected.Cells[0].Row, direction, gridSettings.Selected.Cells[0].Column);
                        return;
                    }
                }
            }

            // Space on an ActiveOperatorName cell opens the operator menu below the cell, the same
            // as a right click.
            if (e.KeyCode == Keys.Space && gridSettings.ActiveCell != null)
            {
                switch (gridSettings.ActiveCell.Column.Key)
                {
                    case "ActiveOperatorName":
                        //показ меню варинтов оператора
                        var point = new Point(gridSettings.ActiveCell.GetUIElement().Rect.X,
                                              gridSettings.ActiveCell.GetUIElement().Rect.Y
                                             + gridSettings.ActiveCell.GetUIElement().Rect.Height);
                        ShowOperatorsMenu(gridSettings.ActiveCell, point);
                        break;
                }
            }
        }

        /// <summary>
        /// Moves the row's setting one step in conditionList and carries the row or cell selection
        /// to the new index. Moving the first row up gives index -1, and moving the last row down
        /// gives Count. In both cases nothing moves, but the grid is still refreshed.
        /// </summary>
        private void MoveSetting(UltraGridRow row, int direction, UltraGridColumn selectCell)
        {
            var index = row.Index;
            var setting = conditionList[index];
            index += direction;

            if (index >= 0 && index < conditionList.Count)
            {
                // The setting is removed by reference and reinserted at the target index. For
                // example, moving row 2 down removes it and inserts it at 3, which swaps it with
                // the row that was below it.
                conditionList.Remove(setting);
                conditionList.Insert(index, setting);

                row.Selected = false;
                gridSettings.Rows[index].Selected = true;

                if (selectCell != null)
                {
                    row.Cells[selectCell].Selected = false;
                    gridSettings.Rows[index].Cells[selectCell].Selected = true;
                }
            }
            // Refresh repaints the grid from the reordered list, so rows show their new order.
            gridSettings.Refresh();
        }

        /// <summary>
        /// Создает копию заданного параметра в новом контексте с новым сквозным номером.
        /// </summary>
        /// <param name="setting">Параметры для копирования.</param>
        private void CopySetting(DisplaySettings setting)
        {
            if (setting == null)
                throw new ArgumentNullException("setting");
            if (!conditionList.Contains(setting))
                throw new InvalidOperationException(string.Format("Данный реквизит '{0}' отсутствует в списке текущих реквизитов", setting.Caption));
            if (setting.HasConditions)
            {
                var copySetting = setting.Clone();
                // The copy is numbered one past the current count, so copying from a list of 5
                // gives number 6. It is appended hidden, not in the headline and without
                // presentation, so InitializeSettingRows disables its Visible and ShowInHeadline
                // cells. Nothing here rebinds the grid.
                copySetting.Number = conditionList.Count + 1;
                copySetting.Visible = false;
                copySetting.VisiblePosition = 0;
                copySetting.ShowInHeadline = false;
                copySetting.HasPresentation = false;
                conditionList.Add(copySetting);
            }
        }

        /// <summary>
        /// Повторно инициализирует список параметров отображения реквизитов шаблона.
        /// </summary>
        private void ResetConditionView()
        {
            // Clearing DataSource first makes the grid bind afresh to conditionList, rather than
            // be handed the same object it already holds. InitializeSettingRows then applies
            // per-row state to the new rows.
            gridSettings.DataSource = null;
            gridSettings.DataSource = conditionList;
            InitializeSettingRows();
        }

        /// <summary>
        /// Инициализация элементов управления список параметров отображения реквизитов шаблона.
        /// </summary>
        private void InitializeSettingRows()
        {
            foreach (var row in gridSettings.Rows)
            {
                var setting = conditionList[row.Index];
                row.Cells["DataTypeImage"].Appearance.ImageHAlign = HAlign.Center;
                row.Cells["DataTypeImage"].ToolTipText = "Тип данных: " + setting.DataTypeText;
                row.Cells["Visible"].Activation = setting.HasPresentation ? Activation.AllowEdit : Activation.Disabled;
                row.Cells["ShowInHeadline"].Activation = row.Cells["Visible"].Activation;
                row.Cells["ActiveCompareValue"].Activation =
                    setting.HasConditions ? Activation.AllowEdit : Activation.NoEdit;

                if (!setting.HasPresentation)
                {
                    row.Cells["Number"].Appearance.ForeColor = Color.Gray;
                    row.Cells["Visible"].ToolTipText = "запрещено управлять видимостью данного реквизита";
                    row.Cells["ShowInHeadline"].ToolTipText = "запрещено устанавливать данный реквизит в заголовок";
                }

                // A row with conditions gets its active operator's image. It also gets a checked
                // category editor when its CategoryInfo is non-empty, and that editor is the one
                // gridSettings_AfterExitEditMode reads through CheckedRows.
                if (setting.HasConditions)
                {
                    if (setting.ActiveOperator != null && !string.IsNullOrEmpty(setting.ActiveOperator.SmallImageKey))
                        row.Cells["ActiveOperatorName"].Appearance.Image =
                            (Image)GetImageFromResource(setting.ActiveOperator.SmallImageKey);
                    if (setting.CategoryInfo != null && setting.CategoryInfo.Count > 0)
                    {
                        PrepareCategoryEditorControl(row.Cells["ActiveCompareValue"], setting.CategoryInfo.Values, true);
                    }
                }
                else
                {
                    // A row without conditions has its compare value replaced by a grey notice
                    // text.
                    row.Cells["ActiveCompareValue"].Value = "запрещено изменять значение для данного реквизита";
                    row.Cells["ActiveCompareValue"].Appearance.ForeColor = Color.Gray;
                    row.Cells["ActiveCompareValue"].ToolTipText = "запрещено изменять значение для данного реквизита";
                }
            }
        }

        /// <summary>
        /// Подготавливает и назначает входную активную ячейку редактора категорийости.
        /// </summary>
        /// <param name="cell">Активная ячейка датагрида.</param>
        /// <param name="categoryInfo">Коллекция категорийных реквизитов.</param>
        /// <param name="checkItems">Флаг задающий варианты выделения элементов редактора категорийных реквизитов.</param>
        private void PrepareCategoryEditorControl(UltraGridCell cell, ICollection<CategoryInfo> categoryInfo, bool checkItems)
        {
            var editor = new UltraCombo();
            editor.DataSource = categoryInfo;

            foreach (var column in editor.DisplayLayout.Bands[0].Columns)
            {
                column.Hidden = true;
            }

            editor.DisplayLayout.Bands[0].Columns["Caption"].Hidden = false;
            editor.DisplayLayout.Bands[0].Columns["Caption"].Header.VisiblePosition = 2;
            editor.DisplayLayout.Bands[0].Columns["Caption"].Header.Caption = "Наименование";
            editor.DisplayLayout.Bands[0].Columns["Caption"].PerformAutoResize(PerformAutoSizeType.VisibleRows, true);

            editor.DisplayLayout.Bands[0].Columns["Id"].Hidden = false;
            editor.DisplayLayout.Bands[0].Columns["Id"].Header.VisiblePosition = 3;
            editor.DisplayLayout.Bands[0].Columns["Id"].Header.Caption = "Значение";
            editor.DisplayLayout.Bands[0].Columns["Id"].PerformAutoResize(PerformAutoSizeType.VisibleRows, true);

            // With checkItems, an unbound Boolean Selected column becomes the check-state member,
            // and the editor value is taken from the checked items, joined with "/".
            if (checkItems)
            {
                var selectColumn = editor.DisplayLayout.Bands[0].Columns.Add("Selected");
                selectColumn.DataType = typeof(Boolean);
                selectColumn.Header.VisiblePosition = 0;
                selectColumn.Header.Caption = string.Empty;
                selectColumn.PerformAutoResize(PerformAutoSizeType.VisibleRows, true);

                editor.CheckedListSettings.CheckStateMember = selectColumn.Key;
                editor.CheckedListSettings.ListSeparator = "/";
                editor.CheckedListSettings.EditorValueSource = EditorWithComboValueSource.CheckedItems;
            }

            var imageColumn = editor.DisplayLayout.Bands[0].Columns.Add("Image");
            imageColumn.DataType = typeof(Image);
            imageColumn.Header.VisiblePosition = 1;
            imageColumn.Header.Caption = "Вид";
            imageColumn.PerformAutoResize(PerformAutoSizeType.VisibleRows, true);

            // Each row with a SmallImageName gets its image from the resource manager named in
            // ResourceManagerName, or from the fixed default name when that is empty.
            foreach (var row in editor.Rows)
            {
                if (!string.IsNullOrEmpty(row.Cells["SmallImageName"].Text))
                {
                    var rmName = string.IsNullOrEmpty(row.Cells["ResourceManagerName"].Text)
                                 ? "RecourceManager: Navigator"
                                 : row.Cells["ResourceManagerName"].Text;

                    row.Cells["Image"].Value = GetImageFromResource(rmName, row.Cells["SmallImageName"].Text);
                }
            }

            editor.DisplayMember = "Caption";
            // DropDownList keeps the user from typing free text, so values come only from the
            // list.
            editor.DropDownStyle = UltraComboStyle.DropDownList;

            cell.EditorControl = editor;
        }

        /// <summary>
        /// Chooses rows by precedence: explicitly selected rows, then the distinct rows of selected
        /// cells, then all rows if any column is selected, then the active row. It returns null,
        /// not an empty list, when none of these applies.
        /// </summary>
        private List<UltraGridRow> GetSelectedRows()
        {
            var result = new List<UltraGridRow>();
            if (gridSettings.Selected.Rows.Count > 0)
            {
                var rows = new UltraGridRow[gridSettings.Selected.Rows.Count];
                gridSettings.Selected.Rows.CopyTo(rows, 0);
                result.AddRange(rows);
                return result;
            }
            if (gridSettings.Selected.Cells.Count > 0)
            {
                foreach (var cell in gridSettings.Selected.Cells)
                {
                    if (!result.Contains(cell.Row))
                        result.Add(cell.Row);
                }
                return result;
            }
            if (gridSettings.Selected.Columns.Count > 0)
            {
                result.AddRange(gridSettings.Rows);
                return result;
            }
            if (gridSettings.ActiveRow != null)
            {
                result.Add(gridSettings.ActiveRow);
                return result;
            }
            return null;
        }

        /// <summary>
        /// Обработчик события: щелчок на кнопке редактора ячейки датагрида. 
        /// </summary>
        /// <param name="sender">Объект-отправитель</param>
        /// <param name="e">Данные события</param>
        private void gridSettings_ClickCellButton(object sender, CellEventArgs e)
        {
            var setting = conditionList[e.Cell.Row.Index];
            if (setting.SecondaryNavigatorInfo == null)
                return;

            setting.SecondaryNavigatorInfo.ParentSettings = setting;
            setting.SecondaryNavigatorInfo.ParentCell = e.Cell;
            ShowSecondaryNavigator(setting);
        }

        /// <summary>
        /// Запускает вторичный навигатор.
        /// </summary>
        /// <param name="ds">Параметры навигации.</param>
        private void ShowSecondaryNavigator(DisplaySettings ds)
        {
            if (ds.SecondaryNavigatorInfo == null)
                throw new ArgumentNullException("navigatorInfo", "Не задан контекст вторичного навигатора.");

            var windowsService = workItem.Services.Get<IWindowsManagerService>(true);
            workItem.Services.Get<ISubsystemInfoService>(true);
            var featureContext = new FeatureContextBase(Guid.NewGuid(), ownerFeatureContext);

            var featureHelper = new DataContextHelper(featureContext);
            featureHelper.Add(
                "SecondaryNavigatorInfo",
                ds.SecondaryNavigatorInfo
                );

            var presentationContext = new PresentationContext(Guid.NewGuid(), ownerPresentationContext, featureContext);
            var childWorkItem = workItem.WorkItems.AddNew<WorkItem>();
            var newNavigatorControl = new ClientNavigatorControl();
            // A new Guid in the name keeps each secondary navigator's control name unique.
            newNavigatorControl.Name = string.Format("secNavigator_{0}", Guid.NewGuid());
            newNavigatorControl.Initialize(childWorkItem, featureContext, presentationContext);
            newNavigatorControl.OpenTemplate(new Uri(ds.SecondaryNavigatorInfo.TemplateReference));
            childWorkItem.SmartParts.Add(newNavigatorControl, presentationContext.Name);
            windowsService.Show(presentationContext, childWorkItem, newNavigatorControl);
        }

        /// <summary>
        /// Disposes the designer components container, if there is one, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
