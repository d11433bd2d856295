/*
 * Runs client operations against the navigator's result grid and provides helpers for the grid's
 * UI. ExecuteOperation has PrepareOperationContext build a feature context from the active or
 * checked rows, rewrites the operation address to the npublicator scheme and hands it, with a
 * policy container, to the operation engine. It then refreshes data if the owning presentation
 * asked for it. Other helpers enable operation menu items by control state, load icons from the
 * resource manager, toggle the grid's filter row, publish status text, read cell values by column
 * key, open the column search form and route messages to the message service.
 */
namespace CommonComponents.Navigator
{
    #region Using directives

    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CommonComponents.Shared;
    using CommonComponents.Uc.Cab;
    using CommonComponents.Uc.Infrastructure.Interface.Contexts;
    using CommonComponents.Uc.Infrastructure.Interface.Services;
    using CommonComponents.Uc.Infrastructure.Interface.UI;
    using CommonComponents.Templates;
    using CommonComponents.Templates.Operation.Engine;
    using CommonComponents.Uc.Infrastructure.Interface;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.Misc;
    using Microsoft.Practices.ObjectBuilder;
    using Font=System.Drawing.Font;
    using Stream=System.IO.Stream;
    using StreamReader=System.IO.StreamReader;
    using StringReader=System.IO.StringReader;
    using ContextMenuStrip=System.Windows.Forms.ContextMenuStrip;
    using DataTable=System.Data.DataTable;
    using DataRow=System.Data.DataRow;
    using DataView=System.Data.DataView;
    using TimeoutException=System.TimeoutException;
    using ToolStripItemClickedEventArgs=System.Windows.Forms.ToolStripItemClickedEventArgs;
    using UltraGrid=Infragistics.Win.UltraWinGrid.UltraGrid;
    using Bitmap=System.Drawing.Bitmap;

    #endregion

    /// <summary>
    /// Клиентский компонент отображения результатов навигатора
    /// </summary>
    public partial class ClientNavigatorControl : UserControl
    {
        private void ExecuteOperation(ClientOperationContext operation)
        {
            NavigatorFeatureContext cntx;
            // PrepareOperationContext returns false only when a single, multi or all operation has
            // no row to work on. The user is then told and nothing runs. A missing or unknown
            // option throws instead.
            if (!PrepareOperationContext(operation, out cntx))
            {
                ShowMessage("Запуск операции", "Недостаточно данных для запуска операции.",
                    MessageCategory.Information);
                return;
            }

            // The Uri constructor throws unless operation.Address is a valid absolute URI string.
            Uri uri = new Uri(operation.Address);
            TemplateAddress templateAddress = new TemplateAddress();
            templateAddress.Parse(uri);

            // The container registers the Publicator as the singleton for
            // INavigatorPublicatorFactory and the parsed uri as the singleton for Uri, so the
            // engine can resolve both while building the operation.
            PolicyContainer policies = new PolicyContainer();
            policies.Acquire<SingletonLifetimePolicy>().Add(typeof(INavigatorPublicatorFactory),
                                                            new SingletonLifetimePolicy(Publicator));
            policies.Acquire<SingletonLifetimePolicy>().Add(typeof(Uri), new SingletonLifetimePolicy(uri));

            // The scheme is changed only on templateAddress, after the Uri object was built. The
            // engine therefore receives an npublicator address, while the Uri registered in
            // policies keeps its original scheme.
            templateAddress.Scheme = "npublicator";
            // Subscribers get cntx before execution, so anything they add to it reaches the
            // operation.
            if (PrepareOperationExecutionContext != null)
                PrepareOperationExecutionContext(this, new PrepareExecutionContextEventArgs(cntx));

            OperationEngineService.ExecuteOperation(templateAddress.MakeUri(), policies, cntx, false);

            // The refresh runs only when the owner has set NeedRefresh and the control is showing
            // results. The flag is then cleared so the next operation does not reload again.
            if (ownerPresentationContext != null && ownerPresentationContext.NeedRefresh &&
                currentState == NavigatorControlState.ResultView)
            {
                RefreshData();
                ownerPresentationContext.NeedRefresh = false;
            }
        }

        /// <summary>
        /// Формирование контекста для операции на основе активной строки
        /// </summary>
        /// <param name="operation">операция</param>
        /// <param name="context">формируемый контекст</param>
        /// <returns>true - достаточно данных для операции</returns>
        private Boolean PrepareOperationContext(ClientOperationContext operation, out NavigatorFeatureContext context)
        {
            // The context is built on the owner's internal context for every option, including
            // "new".
            context = new NavigatorFeatureContext(ownerFeatureContext.InternalContext);

            if (operation.ExecuteOption == null)
            {
                throw new InvalidOperationException("Не задан тип операции. Задайте тип операции в секции Option");
            }

            // A "new" operation needs no row data, so it succeeds even on an empty grid.
            if (operation.ExecuteOption == "new")
            {
                return true;
            }

            DataContextHelper dataContext = new DataContextHelper(context);
            // Grid rows are mapped to table rows through ListIndex, so the grid's list order must
            // match the order of the "Default" table.
            DataTable table = result.ResultContainer.GetResult<DataTable>("Default");
            DataRow selectedRow = null;
            if (gridResults.ActiveRow != null)
            {
                selectedRow = table.Rows[gridResults.ActiveRow.ListIndex];
            }
            switch (operation.ExecuteOption)
            {
                case "single":
                    if (selectedRow == null)
                    {
                        return false;
                    }
                    // Each column becomes a data-context entry named after the column with the
                    // column's type. DBNull values are stored as null.
                    foreach (DataColumn column in table.Columns)
                    {
                        if (selectedRow[column].GetType() != typeof (DBNull))
                        {
                            dataContext.Add(column.ColumnName, column.DataType, selectedRow[column], true);
                        }
                        else
                        {
                            dataContext.Add(column.ColumnName, column.DataType, null, true);
                        }
                    }
                    break;
                case "multi":
                    // Clone copies only the schema, so selection starts empty.
                    DataTable selection = table.Clone();
                    if (selectedRow == null && checkedRows.Count == 0)
                    {
                        return false;
                    }
                    // Checked rows take precedence over the active row. With three rows checked
                    // and a different row active, selection holds only the three checked rows.
                    if (checkedRows.Count > 0)
                    {
                        foreach (UltraGridRow row in checkedRows)
                        {
                            DataRow resultRow = table.Rows[row.ListIndex];
                            selection.ImportRow(resultRow);
                        }
                    }
                    else
                    {
                        selection.ImportRow(selectedRow);
                    }
                    context.SelectedRowsTable = selection;
                    break;
                // "all" fills both channels: active-row values go into the data context and
                // checked rows go into SelectedRowsTable. With no rows checked, SelectedRowsTable
                // is an empty table that has the result schema.
                case "all":
                    if (selectedRow == null && checkedRows.Count == 0)
                    {
                        return false;
                    }
                    if (selectedRow != null)
                    {
                        foreach (DataColumn column in table.Columns)
                        {
                            if (selectedRow[column].GetType() != typeof (DBNull))
                            {
                                dataContext.Add(column.ColumnName, column.DataType, selectedRow[column], true);
                            }
                            else
                            {
                                // Unlike the single branch, a DBNull column here is added through
                                // the Add<Type> overload with the column's type, without a null
                                // value.
                                dataContext.Add<Type>(column.ColumnName, column.DataType, true);
                            }
                        }
                    }
                    DataTable select = table.Clone();
                    if (checkedRows.Count > 0)
                    {
                        foreach (UltraGridRow row in checkedRows)
                        {
                            DataRow resultRow = table.Rows[row.ListIndex];
                            select.ImportRow(resultRow);
                        }
                    }
                    context.SelectedRowsTable = select;
                    break;
                default: throw new InvalidOperationException("Неизвестный тип операции");
            }
            return true;
        }

        private void SetOperationStates()
        {
            // popupOperationList and mnuOperations.Items are indexed by position in operationList,
            // so all three must hold the same operations in the same order. "new" operations stay
            // enabled in any state; others are enabled only while results are shown.
            for (int i = 0; i < operationList.Count; i++)
            {
                popupOperationList[i].Enabled = operationList[i].ExecuteOption == "new" ||
                                                currentState == NavigatorControlState.ResultView;
                mnuOperations.Items[i].Enabled = popupOperationList[i].Enabled;
            }
            // The visual environment is refreshed so the shell picks up the changed enabled
            // states.
            stateService.DoRefreshVisualEnvironment(ownerPresentationContext.Id);
        }

        #region Работа с ресурсами

        /// <summary>
        /// Returns null when the manager has no such object. A stored object that is not a Bitmap
        /// makes the cast throw.
        /// </summary>
        private Bitmap GetImageFromResource(String managerName, String imageName)
        {
            Object result = null;
            if (resourceManager.TryGetObject(managerName, imageName, out result))
            {
                return (Bitmap)result;
            }
            return null;
        }

        internal Bitmap GetImageFromResource(String imageName)
        {
            Object result = null;
            // Same lookup, fixed to the navigator's own resource manager name.
            if (resourceManager.TryGetObject(@"RecourceManager: Navigator", imageName, out result))
            {
                return (Bitmap)result;
            }
            return null;
        }

        /// <summary>
        /// Numeric types are checked first and share one icon. Types other than numeric, String,
        /// DateTime and Boolean get no icon.
        /// </summary>
        private Bitmap GetImageFromResource(Type type)
        {
            if (DisplaySettings.IsNumericType(type))
            {
                return GetImageFromResource("imgDataType_num");
            }
            else if (type == typeof(String))
            {
                return GetImageFromResource("imgDataType_string");
            }
            else if (type == typeof(DateTime))
            {
                return GetImageFromResource("imgDataType_date");
            }
            else if (type == typeof(Boolean))
            {
                return GetImageFromResource("imgDataType_bool");
            }
            return null;
        }

        #endregion

        private void ShowFilterRow(Boolean value)
        {
            // One DefaultableBoolean drives both the layout override and each column, so they
            // cannot disagree.
            var p = value ? DefaultableBoolean.True : DefaultableBoolean.False;
            var os = gridResults.DisplayLayout.Override;
            os.AllowRowFiltering = p;
            os.FilterUIType = p == DefaultableBoolean.True
                                  ? FilterUIType.FilterRow
                                  : FilterUIType.Default;
            // Filter-row styling is applied only when enabling. Disabling leaves these values set
            // but returns FilterUIType to Default.
            if (p == DefaultableBoolean.True)
            {
                os.FilterOperandStyle = FilterOperandStyle.DropDownList;
                os.BorderStyleFilterRow = UIElementBorderStyle.Solid;
                os.FilterRowSpacingBefore = 3;
                os.FilterRowSpacingAfter = 3;
            }
            // Only columns of the first band are switched, so child bands keep their own filtering
            // setting.
            foreach (var c in gridResults.DisplayLayout.Bands[0].Columns)
            {
                c.AllowRowFiltering = p;
            }
        }

        private void SetStatusBarInfo(String text)
        {
            // Without an owner presentation the text is dropped silently.
            if (ownerPresentationContext != null)
            {
                ownerPresentationContext.StatusBarInfo = text;
                stateService.DoRefreshVisualEnvironment(ownerPresentationContext.Id);
            }
        }

        /// <summary>
        /// The caption of the conditionList entry whose name matches the column key; the column's own caption when none
        /// does. conditionList need not follow the band's column order.
        /// </summary>
        private string GetColumnCaption(UltraGridColumn column)
        {
            // Find returns the first match, so with duplicate names the earliest entry's caption
            // wins.
            DisplaySettings settings = conditionList.Find(ds => ds.Name == column.Key);
            return settings != null ? settings.Caption : column.Header.Caption;
        }

        /// <summary>
        /// Получение значения ячейки
        /// </summary>
        public Object GetActiveValue(String key)
        {
            // An unknown key throws rather than returning null, while an existing column with no
            // value returns null.
            if (!gridResults.DisplayLayout.Bands[0].Columns.Exists(key))
            {
                throw new InvalidOperationException("Колонка [" + key + "] отсутвует");
            }

            // The active row is preferred. If its cell is DBNull, the active cell's row is tried;
            // when that is the same row, the result is null.
            if (gridResults.ActiveRow != null && !(gridResults.ActiveRow.Cells[key].Value is DBNull))
            {
                return gridResults.ActiveRow.Cells[key].Value;
            }
            else if (gridResults.ActiveCell != null && !(gridResults.ActiveCell.Row.Cells[key].Value is DBNull))
            {
                return gridResults.ActiveCell.Row.Cells[key].Value;
            }
            return null;
        }

        /// <summary>
        /// Получение значений ячеек, отмеченных строк
        /// </summary>
        public List<Object> GetSelectedValues(String key)
        {
            if (!gridResults.DisplayLayout.Bands[0].Columns.Exists(key))
            {
                throw new InvalidOperationException("Колонка [" + key + "] отсутвует");
            }

            // Returns null, not an empty list, when nothing is checked, so callers must handle
            // both null and a list.
            if (checkedRows.Count == 0)
            {
                return null;
            }
            List<Object> result = new List<object>(checkedRows.Count);
            foreach (UltraGridRow row in checkedRows)
            {
                // DBNull becomes null instead of being skipped, so the result has one entry per
                // checked row in checkedRows order.
                if (!(row.Cells[key].Value is DBNull))
                {
                    result.Add(row.Cells[key].Value);
                }
                else
                {
                    result.Add(null);
                }
            }
            return result;
        }

        /// <summary>
        /// Показ формы поиска по колонке
        /// </summary>
        private void mnuColSearch_Click(Object sender, EventArgs e)
        {
            // An empty grid gives nothing to search, so the menu item does nothing.
            if (gridResults.Rows.Count == 0)
            {
                return;
            }
            // currentColumn is kept between calls and is chosen only when unset. The order is the
            // first selected column, then the first selected cell's column, then the first column
            // of band 0.
            if (currentColumn == null)
            {
                if (gridResults.Selected.Columns.Count > 0)
                {
                    currentColumn = gridResults.Selected.Columns[0].Column;
                }
                else if (gridResults.Selected.Cells.Count > 0)
                {
                    currentColumn = gridResults.Selected.Cells[0].Column;
                }
                else
                {
                    currentColumn = gridResults.DisplayLayout.Bands[0].Columns[0];
                }
            }
            // The form is created once and reused, so later calls show it with the column and
            // caption it was first created with.
            if (frmSearch == null)
            {
                frmSearch = new frmSearchInfo(currentColumn, GetColumnCaption(currentColumn));
            }
            frmSearch.Show(this);
        }

        /// <summary>
        /// The three wrappers differ only in display mode and whether the message is saved to the
        /// client log.
        /// </summary>
        private void ShowMessage(String caption, String message, MessageCategory category)
        {
            ShowMessage(caption, message, category, MessageDisplayMode.MessageForm, false);
        }

        private void ShowMessageWithLog(String caption, String message, MessageCategory category)
        {
            ShowMessage(caption, message, category, MessageDisplayMode.MessageForm, true);
        }

        private void ShowAlert(String caption, String message, MessageCategory category)
        {
            ShowMessage(caption, message, category, MessageDisplayMode.AlertWindow, false);
        }

        private void ShowMessage(String caption, String message, MessageCategory category,
                                MessageDisplayMode displayMode, Boolean saveToLog)
        {
            // Every message carries a five-second AutoCloseDelay whatever its category or display
            // mode.
            MessageInfoContext messageContext = new MessageInfoContext
                (caption, message)
                {
                    Category = category, DisplayMode = displayMode, SaveToClientLog = saveToLog, AutoCloseDelay = new TimeSpan(0,0,5)
                };
            messageService.Show(messageContext);
        }
    }
}
