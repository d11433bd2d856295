using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Utility;

using CommonComponents.Navigator.Properties;
using CommonComponents.Navigator.CommunicationContract;
using CommonComponents.Navigator.Services;
using CommonComponents.Shared;
using CommonComponents.Templates;
using CommonComponents.Templates.Types;


using CommonComponents.Uc.Infrastructure.Interface.UI;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Navigator
{
    public partial class ClientNavigatorControl : UserControl
    {
#if NAVIGATOR_SETTINGS // the older field block over NavigatorSettings: ClientNavigatorControl.cs and .Designer.cs declare these
        #region [.Поля.]

        /// <summary>
        /// Key under which each command node's data context records the Name of the control that
        /// registered it. Every navigator in the work item receives the same command handlers, so
        /// this value is how each one tells whether a command belongs to it.
        /// </summary>
        const string CONTROL_NAME = "controlName";

        NavigatorResult result;
        NavigatorParameters parameters;

        List<UltraGridRow> checkedRows = new List<UltraGridRow>();

        WorkItem workItem;

        PresentationContext ownerPresentationContext;
        DataContextHelper ownerFeatureContext;

        IUcVisualStateService stateService;
        IUcCommandService commandService;

        NavigatorRequest currentRequest;
        NavigatorControlState currentState;

        frmSortInfo frmSort;

        SecondaryNavigatorInfo secondaryNavigatorInfo;

        #region [.Элементы меню.]

        UcRibbonPopupToolContext popupRequests;
        UcRibbonPopupToolContext popupOperations;

        UcRibbonButtonToolContext btnRefresh;
        UcRibbonButtonToolContext btnConditions;

        UcRibbonButtonToolContext btnRowSelectAll;
        UcRibbonButtonToolContext btnRowSelectNone;
        UcRibbonButtonToolContext btnRowSelectInv;

        UcRibbonButtonToolContext btnRowPinning;

        UcRibbonButtonToolContext btnSortAsc;
        UcRibbonButtonToolContext btnSortDesc;
        UcRibbonButtonToolContext btnSortNone;
        UcRibbonButtonToolContext btnSort;

        UcRibbonCheckButtonToolContext btnFilter;
        UcRibbonButtonToolContext btnFilterClear;

        UcRibbonPopupToolContext popupDataExport;
        UcRibbonButtonToolContext btnDataExportXls;

        UcRibbonButtonToolContext btnConditionRestore;

        UcRibbonButtonToolContext btnSettingCopy;

        ContextMenuStrip mnuOperations;

        #endregion
        
        #region [.Гриды.]

        UltraGrid gridSettings;
        UltraGrid gridResults;
        
        #endregion

        #region [.Списки.]

        List<ClientOperationContext> operationList;

        List<UcRibbonButtonToolContext> popupRequestList;
        List<UcRibbonButtonToolContext> popupOperationList;
        List<DisplaySettings> conditionList;

        #endregion

        #endregion
        
        #region [.Свойства.]

        IClientNavigatorService ClientNavigatorService
        {
            get
            {
                return NavigatorSettings.Instance.ClientNavigatorService;
            }
        }
        INavigatorPublicatorFactory Publicator
        {
            get
            {

                return NavigatorSettings.Instance.Publicator;

            }
        }

        public Boolean ShowRibbonMenu { get; set; }

        #endregion
#endif

        #region [.Работа с меню.]

        /// <summary>
        /// Request buttons are rebuilt from scratch on every call. The button for
        /// result.Requests[i] is bound to "RequestCommand" + i, and the index i is stored in its
        /// context for RequestClick.
        /// </summary>
        private void FillRequestPopup(NavigatorResult result)
        {
            if (!ShowRibbonMenu)
                return;

            foreach (UcRibbonButtonToolContext ti in popupRequestList)
            {
                ownerPresentationContext.UiVisualizationCollection.Remove(ti);
            }
            popupRequestList.Clear();
            popupRequests.ToolList.Clear();

            // With no requests the popup is left empty and the visual environment is not
            // refreshed.
            if (result.Requests.Count == 0)
                return;

            for (int i = 0; i < result.Requests.Count; i++)
            {
                UcRibbonButtonToolContext ti = new UcRibbonButtonToolContext(
                    ownerPresentationContext,
                    "RequestButton" + i.ToString(),
                    "RequestCommand" + i.ToString()) { Text = result.Requests[i].Caption };

                popupRequestList.Add(ti);

                popupRequests.ToolList.Add(new UcRibbonToolInstanceSettings(ti.ItemName));
                ownerPresentationContext.UiVisualizationCollection.Add(ti);
                
                RegisterPublisher(ti.CommandName, "RequestCommand", i);
            }
            stateService.DoRefreshVisualEnvironment(ownerPresentationContext.Id);
        }
        /// <summary>
        /// Operations common to the whole result are added first, followed by those of the chosen
        /// request. requestIndex must be a valid index into result.Requests.
        /// </summary>
        private void FillOperations(NavigatorResult result, int requestIndex)
        {
            if (!ShowRibbonMenu)
                return;

            // Old buttons are removed from the presentation context before the lists are cleared.
            // Otherwise the context would keep buttons that this control no longer tracks.
            foreach (UcRibbonButtonToolContext ti in popupOperationList)
            {
                ownerPresentationContext.UiVisualizationCollection.Remove(ti);
            }

            popupOperationList.Clear();
            popupOperations.ToolList.Clear();
            mnuOperations.Items.Clear();
            // operationList, popupOperationList and the context menu are cleared together, which
            // keeps their positions aligned for OperationClick.
            operationList.Clear();

            AddOperations(result.Operations);

            NavigatorRequest request = result.Requests[requestIndex];
            AddOperations(request.Operations);

            SetOperationStates();

            stateService.DoRefreshVisualEnvironment(ownerPresentationContext.Id);
        }
        /// <summary>
        /// Numbering starts at the current button count, so the second call continues where the
        /// first stopped. For example, 2 result operations plus 3 request operations give indexes 0
        /// to 4, and operationList[i] always belongs to "OperationCommand" + i.
        /// </summary>
        private void AddOperations(List<ClientOperationContext> operations)
        {
            int index = popupOperationList.Count;
            foreach (ClientOperationContext operation in operations)
            {
                operationList.Add(operation);
                UcRibbonButtonToolContext ti = new UcRibbonButtonToolContext(
                    ownerPresentationContext,
                    "OperationButton" + index.ToString(),
                    "OperationCommand" + index.ToString())
                {
                    Text = operation.Presentation.Caption
                };

                popupOperationList.Add(ti);

                popupOperations.ToolList.Add(new UcRibbonToolInstanceSettings(ti.ItemName));

                ownerPresentationContext.UiVisualizationCollection.Add(ti);

                RegisterPublisher(ti.CommandName, "OperationCommand", index);

                ToolStripItem item = mnuOperations.Items.Add(operation.Presentation.Caption);
                // The menu item's Name holds the same index as the ribbon button, so a context
                // menu click maps to the same operationList entry.
                item.Name = index.ToString();
                item.Click += new EventHandler(OnClickOperationMenu);

                index++;
            }
        }
        private void RegisterPublishers()
        {
            RegisterPublisher(btnRowSelectAll);
            RegisterPublisher(btnRowSelectNone);
            RegisterPublisher(btnRowSelectInv);
            RegisterPublisher(btnRowPinning);
            RegisterPublisher(btnRefresh);
            RegisterPublisher(btnConditions);
            RegisterPublisher(btnConditionRestore);
            RegisterPublisher(btnSettingCopy);
            RegisterPublisher(btnFilter);
            RegisterPublisher(btnFilterClear);
            RegisterPublisher(btnSort);
            RegisterPublisher(btnSortAsc);
            RegisterPublisher(btnSortDesc);
            RegisterPublisher(btnSortNone);
            RegisterPublisher(popupDataExport);
            RegisterPublisher(btnDataExportXls);
        }
        private void RegisterPublisher(UcRibbonToolContext toolContext)
        {
            // Publishers are registered only when none exist yet for the command name, so repeated
            // calls do not add duplicates. The context values are rewritten on every call.
            List<CommandNodeEventPublisherBase> publishers = new List<CommandNodeEventPublisherBase>(commandService.GetRegisteredPublishers(workItem, toolContext.CommandName));
            if (publishers == null || publishers.Count == 0)
                publishers = new List<CommandNodeEventPublisherBase>(commandService.RegisterPublishers(workItem, toolContext.CommandName, toolContext.CommandName, CommandNodeHandlerPublisherType.User));

            CommandNode commandNode = commandService.GetCommandNode(workItem, toolContext.CommandName);

            IDataContext context = commandNode.Context;
            if (context != null)
            {
                DataContextHelper helper = new DataContextHelper(commandNode.Context);
                ITypedDataContextItem<string> item = helper.Acquire<string>(CONTROL_NAME);
                item.ItemValue = this.Name;
            }
        }
        /// <summary>
        /// Same as the overload above, but the command is routed to handlerName and the button
        /// index is stored under "commandIndex". A command node without a context gets neither
        /// value, and the method returns that null context.
        /// </summary>
        private IDataContext RegisterPublisher(string commandName, string handlerName, int buttonIndex)
        {
            List<CommandNodeEventPublisherBase> publishers = new List<CommandNodeEventPublisherBase>(commandService.GetRegisteredPublishers(workItem, commandName));
            if (publishers == null || publishers.Count == 0)
                publishers = new List<CommandNodeEventPublisherBase>(commandService.RegisterPublishers(workItem, commandName, handlerName, CommandNodeHandlerPublisherType.User));

            CommandNode commandNode = commandService.GetCommandNode(workItem, commandName);

            IDataContext context = commandNode.Context;
            if (context != null)
            {
                DataContextHelper helper = new DataContextHelper(commandNode.Context);
                ITypedDataContextItem<string> item = helper.Acquire<string>(CONTROL_NAME);
                item.ItemValue = this.Name;

                ITypedDataContextItem<int> itemIndex = helper.Acquire<int>("commandIndex");
                itemIndex.ItemValue = buttonIndex;
            }

            return context;
        }
        /// <summary>
        /// Throws ArgumentException for any argument that is not CommandNodeEventArgs. The match is
        /// by control Name, so two navigators with the same Name would both react.
        /// </summary>
        private Boolean IsCurrentControl(EventArgs e)
        {
            CommandNodeEventArgs args = e as CommandNodeEventArgs;
            if (args == null)
                throw new ArgumentException(String.Format("Аргумента [e] должен быть типом [{0}]", typeof(CommandNodeEventArgs)));

            DataContextHelper helper = new DataContextHelper(args.Node.Context);
            String controlName = helper.GetContextItemValue<String>(CONTROL_NAME, true);

            return (controlName == this.Name);
        }
        private int GetCommandIndex(EventArgs e)
        {
            CommandNodeEventArgs args = e as CommandNodeEventArgs;
            if (args == null)
                throw new ArgumentException(String.Format("Аргумента [e] должен быть типом [{0}]", typeof(CommandNodeEventArgs)));

            DataContextHelper helper = new DataContextHelper(args.Node.Context);
            return helper.GetContextItemValue<int>("commandIndex", true);
        }
        /// <summary>
        /// Returns null both when the item is absent and when its stored value is null.
        /// </summary>
        private Object GetContextParameter(EventArgs e, string name)
        {
            CommandNodeEventArgs args = e as CommandNodeEventArgs;
            if (args == null)
                throw new ArgumentException(String.Format("Аргумента [e] должен быть типом [{0}]", typeof(CommandNodeEventArgs)));

            DataContextHelper helper = new DataContextHelper(args.Node.Context);
            object obj;
            if(helper.TryGetItemValue(name, out obj))
                return obj;
            else
                return null;
        }

        #region [.Обработчики событий меню.]

        [CommandHandler("RowSelectAllCommand")]
        public void RowSelectAllClick(Object sender, EventArgs e)
        {
            if (IsCurrentControl(e))
                mnuRowSelectAll_Click(sender, e);
        }
        [CommandHandler("RowSelectNoneCommand")]
        public void RowSelectNoneClick(Object sender, EventArgs e)
        {
            if (IsCurrentControl(e))
                mnuRowSelectNone_Click(sender, e);
        }
        [CommandHandler("RowSelectInvCommand")]
        public void RowSelectInvClick(Object sender, EventArgs e)
        {
            if (IsCurrentControl(e))
                mnuRowSelectInv_Click(sender, e);
        }
        [CommandHandler("RowPinningCommand")]
        public void RowPinningClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;

            mnuRowFixChecked_Click(sender, e);
        }
        [CommandHandler("RefreshCommand")]
        public void ResultsClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;

            RefreshData();
            SetOperationStates();

        }
        [CommandHandler("ConditionsCommand")]
        public void ConditionsClick(Object sender, EventArgs e)
        {
            // Показываем условия поиска
            if (!IsCurrentControl(e))
                return;

            // Toggles only between the result view and the condition view. In any other state,
            // such as Refresh, the command does nothing.
            if (currentState == NavigatorControlState.ResultView)
            {
                SetNavigatorControlState(NavigatorControlState.ConditionView);
                SetOperationStates();
            }

            // Показываем результат поиска
            else if (currentState == NavigatorControlState.ConditionView)
            {
                SetNavigatorControlState(NavigatorControlState.ResultView);
                SetOperationStates();
            }
        }
        [CommandHandler("FilterCommand")]
        public void RowFilterClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;

            // The check button's state has already changed by the time the handler runs, so the
            // grid follows btnFilter.Checked.
            var filterValue = btnFilter.Checked ? DefaultableBoolean.True : DefaultableBoolean.False;
            var uGO = gridResults.DisplayLayout.Override;

            uGO.AllowRowFiltering = filterValue;
            uGO.FilterUIType = filterValue == DefaultableBoolean.True
                                ? FilterUIType.FilterRow
                                : FilterUIType.Default;

            // Условия установки параметров фильтра при показе строки фильтра 
            if (filterValue == DefaultableBoolean.True)
            {
                // Устанавливает активацию значения фильтра из ячейки
                uGO.FilterEvaluationTrigger = FilterEvaluationTrigger.OnCellValueChange;

                // Визивуальные изменения строки фильтра
                uGO.BorderStyleFilterRow = UIElementBorderStyle.Solid;
                uGO.FilterRowSpacingBefore = 3;
                uGO.FilterRowSpacingAfter = 3;
            }

            // Устанавливаем фильтр на все столбцы
            foreach (var column in gridResults.DisplayLayout.Bands[0].Columns)
            {
                column.AllowRowFiltering = filterValue;
            }

            btnFilterClear.Enabled = btnFilter.Checked;
            stateService.DoRefreshVisualEnvironment(ownerPresentationContext.Id);
        }
        [CommandHandler("FilterClearCommand")]
        public void FilterClearClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;

            // Clears filters on the first band only.
            gridResults.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
        }

        [CommandHandler("RequestCommand")]
        public void RequestClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;

            ChangeRequest(GetCommandIndex(e));
        }
        [CommandHandler("OperationCommand")]
        public void OperationClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;

            int index = GetCommandIndex(e);
            // Relies on operationList having the same order as the button indexes assigned in
            // AddOperations.
            ExecuteOperation(operationList[index]);
        }
        [CommandHandler("ConditionRestoreCommand")]
        public void ConditionRestoreCommandClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;

            // Settings are restored from the current request. Data is reloaded only when the
            // results are on screen; in the condition view the user refreshes later.
            PrepareSettings(currentRequest, true);
            if (currentState == NavigatorControlState.ResultView)
                RefreshData();
        }
        [CommandHandler("SortCommand")]
        public void SortCommandClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;

            // The sort form is reused between calls and recreated only after it has been disposed.
            if (frmSort == null || frmSort.IsDisposed)
                frmSort = new frmSortInfo(gridResults);
            frmSort.ShowDialog(this);
        }
        [CommandHandler("SortAscCommand")]
        public void SortAscCommandClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;
            SortMultiColumns(SortIndicator.Ascending);
        }
        [CommandHandler("SortDescCommand")]
        public void SortDescCommandClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;
            SortMultiColumns(SortIndicator.Descending);
        }
        [CommandHandler("SortNoneCommand")]
        public void SortNoneCommandClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;
            SortMultiColumns(SortIndicator.None);
        }
        [CommandHandler("SettingCopyCommand")]
        public void SettingCopyCommandClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;

            List<UltraGridRow> selected = GetSelectedRows();
            if (selected == null)
                return;
            foreach (UltraGridRow grie in selected)
            {
                // The settings grid row index is used directly as an index into conditionList, so
                // the two must stay in the same order.
                CopySetting(conditionList[grie.Index]);
            }

            ResetConditionView();
        }
        [CommandHandler("ExportXlsCommand")]
        public void ExportXlsCommandClick(Object sender, EventArgs e)
        {
            if (!IsCurrentControl(e))
                return;
             ClientNavigatorExporter exporter = new ClientNavigatorExporter(gridResults, conditionList);
             exporter.Export(ExportFormats.Excel);
        }

        #endregion

        #endregion
        #region [.Работа с данными.]
        public void RefreshData()
        {
            RefreshData(this.currentRequest);
        }
        /// <summary>
        /// Steps run in a fixed order. The active settings row and checked rows are reset first,
        /// and invalid conditions send the user back to the condition view without a query. Only
        /// after that does the control enter the Refresh state.
        /// </summary>
        void RefreshData(NavigatorRequest request)
        {
            gridSettings.ActiveRow = null;
            checkedRows.Clear();

            if (!CheckConditions())
            {
                SetNavigatorControlState(NavigatorControlState.ConditionView);
                return;
            }

            SetNavigatorControlState(NavigatorControlState.Refresh);

            SetStatusBarInfo("Загрузка данных. Пожалуйста подождите...");

            RowsCount = 0;
            // This check sits outside the try block, so a missing template address reaches the
            // caller instead of the error message box.
            if (this.TemplateAddress == null)
                throw new InvalidOperationException();
            try
            {
                // Parameters are created on first use and then reused across refreshes.
                if (parameters == null)
                    parameters = new NavigatorParameters(null);
                // Capacity 1 covers the common case, but the list holds up to two entries: this
                // control's own conditions, then the secondary navigator's conditions.
                List<QueryConditionDescriptionBaseType> condList = new List<QueryConditionDescriptionBaseType>(1);
                QueryConditionDescriptionBaseType conditions = this.UploadSettings();
                if (conditions != null)
                    condList.Add(conditions);
                if (secondaryNavigatorInfo != null &&
                    secondaryNavigatorInfo.SetByConditions &&
                    secondaryNavigatorInfo.Conditions != null)
                    condList.Add(secondaryNavigatorInfo.Conditions);
                // "ConditionContext" is written when at least one condition exists. When none
                // exist, a value from an earlier refresh is replaced by the empty list.
                DataContextHelper helper = new DataContextHelper(parameters);
                object prevConditions;
                if (condList.Count > 0 || helper.TryGetItemValue("ConditionContext", out prevConditions))
                {
                    ITypedDataContextItem<List<QueryConditionDescriptionBaseType>> condItem = helper.Acquire<List<QueryConditionDescriptionBaseType>>("ConditionContext");
                    condItem.ItemValue = condList;
                }
                         
                result.ResultContainer = this.ClientNavigatorService.ExecuteQueryTemplate(this.Publicator, new Uri(request.QueryAddress), parameters);
                // With no result container the method returns early. The control goes back to
                // the condition view and the status bar reports that no data was found.
                if (result.ResultContainer == null)
                {
                    SetNavigatorControlState(NavigatorControlState.ConditionView);
                    SetStatusBarInfo("Данные не найдены");
                    return;
                }

                ResetDataView();

                SetNavigatorControlState(NavigatorControlState.ResultView);

                if (ShowRibbonMenu)
                    ShowFilterRow(btnFilter.Checked);

                // Rows[0] and Cells[0] are touched only when at least one row came back, so an
                // empty result activates nothing.
                if (gridResults.Rows.Count > 0)
                {
                    gridResults.Rows[0].Activate();
                    gridResults.Rows[0].Cells[0].Activate();
                }


            }
            catch (Exception e)
            {
                SetStatusBarInfo("Ошибка загрузки данных");

                ShowMessageWithLog(
                    "Обновление данных",
                    "Возникла ошибка при получении данных. Работа с навигатором невозможна." + Environment.NewLine + e.Message,
                    MessageCategory.UserError);
            }
        }
        #endregion

        #region [.Работа с ячейками списка.]

        private void PrepareHeader(UltraGridColumn column, DisplaySettings settings)
        {
            // The caption shows the name and the column number on two lines, for example
            // "Amount\n3".
            column.Header.Caption = string.Format("{0}\n{1}", settings.Caption, settings.Number.ToString());

            column.Header.Appearance.TextHAlign = HAlign.Center;

            // An empty format leaves the column's existing format untouched.
            if ((settings.DataFormat != null) && (settings.DataFormat != string.Empty))
                column.Format = settings.DataFormat;

            column.Header.Fixed = settings.IsFixed;

            column.FilterOperandStyle = FilterOperandStyle.DropDownList;

            column.Header.FixedHeaderIndicator = settings.ShowFixedIndicator ? FixedHeaderIndicator.Button : FixedHeaderIndicator.None;

            if ((settings.TypeInfo != null) && (settings.TypeInfo.Type == typeof(DateTime)))
                column.GroupByMode = Infragistics.Win.UltraWinGrid.GroupByMode.OutlookDate;

            // Hidden columns skip positioning, auto-resize, category images and value appearances.
            // ShowInHeadline below applies whether or not the column is visible.
            if (settings.Visible)
            {
                column.Hidden = false;
                column.Header.VisiblePosition = settings.VisiblePosition;
                // Auto-size uses only the rows currently visible, so the width can change once
                // other rows are scrolled into view.
                column.PerformAutoResize(PerformAutoSizeType.VisibleRows);

                if ((settings.CategoryInfo != null) && (settings.CategoryInfo.Count > 0))
                    AddHeaderCategory(column, settings);

                if ((settings.Appearance != null) && (settings.Appearance.Count > 0))
                    AddHeaderAppearance(column, settings);
            }

            if (settings.ShowInHeadline)
                AddToHeadline(settings);
        }
        /// <summary>
        /// Установка визуализации столбца по значениям
        /// </summary>
        /// <param name="column">Столбец</param>
        /// <param name="settings">Настройки отображения</param>
        private void AddHeaderAppearance(UltraGridColumn column, DisplaySettings settings)
        {
            ConditionValueAppearance valueAppearance = new ConditionValueAppearance();
            foreach (HeaderAppearanceType appearance in settings.Appearance)
            {
                // A value from the owner feature context takes priority over the literal Value.
                // Entries with neither produce no condition and are skipped.
                Object value = null;
                if (!String.IsNullOrEmpty(appearance.ContextValue))
                    this.ownerFeatureContext.TryGetContextItemValue<object>(appearance.ContextValue, out value);
                if (value == null && !String.IsNullOrEmpty(appearance.Value))
                    value = appearance.Value;
                
                if (value != null)
                {
                    Infragistics.Win.Appearance app = new Infragistics.Win.Appearance();
                    if (!String.IsNullOrEmpty(appearance.BackColor))
                        app.BackColor = Color.FromName(appearance.BackColor);
                    if (!String.IsNullOrEmpty(appearance.ForeColor))
                        app.ForeColor = Color.FromName(appearance.ForeColor);
                    if (!String.IsNullOrEmpty(appearance.ImageName))
                    {
                        String recMgr = String.IsNullOrEmpty(appearance.ResourceManagerName) ? "RecourceManager: Navigator" : appearance.ResourceManagerName;
                        app.Image = GetImageFromResource(recMgr, appearance.ImageName);
                    }
                    // The integer from settings is cast straight to ConditionOperator, so it must
                    // match that enum's numbering.
                    ICondition condition = new OperatorCondition((ConditionOperator)appearance.ConditionOperator, value, false);
                    valueAppearance.Add(condition, app);
                }
            }
            // This replaces any value appearance set earlier, including one set by
            // AddHeaderCategory for the same column.
            column.ValueBasedAppearance = valueAppearance;
        }
        /// <summary>
        /// Установка визуализации для группы
        /// </summary>
        /// <param name="column">Столбец</param>
        /// <param name="settings">Настройки отображения</param>
        private void AddHeaderCategory(UltraGridColumn column, DisplaySettings settings)
        {
            // Cell values are rendered through this one-space format, so the category id text is
            // replaced by a space and the centred image carries the meaning.
            String fwPrefix = " ";
            ConditionValueAppearance valueAppearance = new ConditionValueAppearance();
            foreach (CategoryInfo categoryInfo in settings.CategoryInfo.Values)
            {
                Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
                if (!String.IsNullOrEmpty(categoryInfo.SmallImageName))
                {
                    String recMgr = String.IsNullOrEmpty(categoryInfo.ResourceManagerName) ? "RecourceManager: Navigator" : categoryInfo.ResourceManagerName;
                    appearance.Image = GetImageFromResource(recMgr, categoryInfo.SmallImageName);
                }
                // Each category matches cells whose value equals its Id. A category without an
                // image still adds a condition, with an empty appearance.
                ICondition condition = new OperatorCondition(ConditionOperator.Equals, categoryInfo.Id, false);
                valueAppearance.Add(condition, appearance);
            }
            column.ValueBasedAppearance = valueAppearance;
            column.Format = fwPrefix;
            column.CellAppearance.ImageHAlign = HAlign.Center;
            column.CellAppearance.ImageVAlign = VAlign.Middle;
            column.CellAppearance.TextHAlign = HAlign.Center;
            column.CellAppearance.TextVAlign = VAlign.Middle;
        }
        #endregion
    }
}
