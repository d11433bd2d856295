using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using CommonComponents.Navigator.Contract;
using CommonComponents.Shared;
using CommonComponents.Templates;
using CommonComponents.Templates.Operation.Engine;
using CommonComponents.Templates.Types;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.UI;
using CommonComponents.Utils.Threading;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinToolTip;
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms.VisualStyles;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using Infragistics.Excel;
using System.Runtime.CompilerServices;
using CommonComponents.Communication;
using CommonComponents.Shared.Auth;

namespace CommonComponents.Navigator
{
    public partial class ClientNavigatorControl : UserControl
    {
        #region Константы
        const string CONTROL_NAME = "controlName";
        private const int MAX_HISTORY_COUNT = 10;
        private const string VALUES_SEPARATOR = "/";
        #endregion

        #region Свойства контрола
        private NavigatorResult result;
        /// <summary>
        /// Rebuilt on each OpenTemplate from the template defaults and the owner context values.
        /// </summary>
        private NavigatorParameters parameters;

        private IClientNavigatorService ClientNavigatorService
        {
            get
            {
                if (clientNavigatorService == null)
                {
                    throw new InvalidOperationException("ClientNavigatorService is missing. Call Initialize method of ClientNavigatorControl before using");
                }
                return clientNavigatorService;
            }
        }

        private IOperationEngineService OperationEngineService
        {
            get
            {
                if (operationEngineService == null)
                {
                    throw new InvalidOperationException("OperationEngineService is missing. Call Initialize method of ClientNavigatorControl before using");
                }
                return operationEngineService;
            }
        }

        private INavigatorPublicatorFactory Publicator
        {
            get
            {
                if (publicator == null)
                {
                    throw new InvalidOperationException("Publicator is missing. Call Initialize method of ClientNavigatorControl before using");
                }
                return publicator;
            }
        }

        public Uri TemplateAddress { get; private set; }
        
        public long RowsCount { get; private set; }
        public bool ShowRibbonMenu { get; set; }
        #endregion

        #region Наборы конфигурации шаблона навигатора
        private List<ClientOperationContext> operationList = new List<ClientOperationContext>(1);
        private INavigatorPublicatorFactory publicator;
        private List<UcRibbonButtonToolContext> popupRequestList = new List<UcRibbonButtonToolContext>(1);
        private List<UcRibbonButtonToolContext> popupOperationList = new List<UcRibbonButtonToolContext>(1);

        ContextMenuStrip mnuOperators = new ContextMenuStrip();
        ContextMenuStrip mnuVisible = new ContextMenuStrip();
        ToolStripMenuItem mnuVisibleAll = new ToolStripMenuItem();
        ToolStripMenuItem mnuVisibleNone = new ToolStripMenuItem();
        ToolStripMenuItem mnuVisibleInv = new ToolStripMenuItem();

        private List<DisplaySettings> categoryList = new List<DisplaySettings>();
        private List<DisplaySettings> headerAppearanceList = new List<DisplaySettings>();
        private List<DisplaySettings> conditionList = new List<DisplaySettings>(1);
        #endregion

        /// <summary>
        /// Сервис клиентского навигатора
        /// </summary>
        private IClientNavigatorService clientNavigatorService;

        /// <summary>
        /// Сервис рассчета
        /// </summary>
        private IOperationEngineService operationEngineService;

        /// <summary>
        /// Текущая выбранная колонка
        /// </summary>
        private UltraGridColumn currentColumn;

        /// <summary>
        /// Список отмеченных строк
        /// </summary>
        private List<UltraGridRow> checkedRows;

        /// <summary>
        /// Тип текущего выбранного контекстного объекта
        /// </summary>
        private Type selectedType;
        private WorkItem workItem;
        private PresentationContext ownerPresentationContext;
        private DataContextHelper ownerFeatureContext;
        private IUcVisualStateService stateService;
        private IUcCommandService commandService;
        private IUcResourceManagersService resourceManager;
        private IUcMessageService messageService;
        private NavigatorRequest currentRequest;
        private PresentationTemplateType currentRequestPresentation;

        /// <summary>
        /// Состояние контрола.
        /// </summary>
        private NavigatorControlState currentState;

        private frmSearchInfo frmSearch;
        private frmSortInfo frmSort;
        private SecondaryNavigatorInfo secondaryNavigatorInfo;

        #region Элементы ленты и формы
        private UcRibbonTabContext tabNavigator;
        private UcRibbonPopupToolContext popupRequests;
        private UcRibbonGroupContext groupNavigation;
        private UcRibbonPopupToolContext popupOperations;
        private UcRibbonButtonToolContext btnRefresh;
        private UcRibbonButtonToolContext btnConditions;
        private UcRibbonPopupToolContext popupRowSelect;
        private UcRibbonButtonToolContext btnRowSelectAll;
        private UcRibbonButtonToolContext btnRowSelectNone;
        private UcRibbonButtonToolContext btnRowSelectInv;
        private UcRibbonButtonToolContext btnRowPinning;
        private UcRibbonButtonToolContext btnRowUnPinning;
        private UcRibbonGroupContext groupData;
        private UcRibbonPopupToolContext popupRowSort;
        private UcRibbonButtonToolContext btnSortAsc;
        private UcRibbonButtonToolContext btnSortDesc;
        private UcRibbonButtonToolContext btnSortNone;
        private UcRibbonButtonToolContext btnSort;
        private UcRibbonCheckButtonToolContext btnFilter;
        private UcRibbonButtonToolContext btnFilterNone;
        private UcRibbonButtonToolContext btnFilterClear;
        private UcRibbonPopupToolContext popupDataExport;
        private UcRibbonButtonToolContext btnDataExportXls;
        private UcRibbonButtonToolContext btnDataExportPdf;
        private UcRibbonGroupContext groupResults;
        private UcRibbonButtonToolContext btnConditionRestore;
        private UcRibbonButtonToolContext btnSettingCopy;
        private UcRibbonGroupContext groupCondition;
        private UcRibbonButtonToolContext btnGroup;
        private UcRibbonButtonToolContext btnUnGroup;
        private UcRibbonButtonToolContext btnCellMerge;
        private UcRibbonButtonToolContext btnCellUnMerge;
        private UcRibbonPopupToolContext popupTotal;
        private UcRibbonButtonToolContext btnFuncMin;
        private UcRibbonButtonToolContext btnFuncMax;
        private UcRibbonButtonToolContext btnFuncAvg;
        private UcRibbonButtonToolContext btnFuncSum;
        private UcRibbonButtonToolContext btnTotalDel;
        private UcRibbonButtonToolContext btnTotalClear;
        private UcRibbonGroupContext groupTotal;
#if DESIGNER_FIELDS // the designer fields again: ClientNavigatorControl.Designer.cs declares them
        private IContainer components;
        private ContextMenuStrip mnuColumnHeader;
        private ToolStripMenuItem mnuColSortAsc;
        private ToolStripMenuItem mnuColSortDesc;
        private ToolStripSeparator mnuColSeparator2;
        private ToolStripMenuItem mnuColSearch;
        private ToolStripMenuItem mnuColSortRemove;
        private ToolStripSeparator mnuColSeparator3;
        private ToolStripMenuItem mnuColSummary;
        private ToolStripMenuItem mnuColSummarySum;
        private ToolStripMenuItem mnuColSummaryMin;
        private ToolStripMenuItem mnuColSummaryMax;
        private ToolStripMenuItem mnuColSummaryAvg;
        private ToolStripSeparator mnuColSummaryBar;
        private ToolStripMenuItem mnuColSummaryRemove;
        private ContextMenuStrip mnuRowSelector;
        private ToolStripMenuItem mnuRowSelectAll;
        private ToolStripMenuItem mnuRowSelectNone;
        private ToolStripMenuItem mnuRowSelectInv;
        private ToolStripSeparator mnuRowSeparator1;
        private ToolStripMenuItem mnuRowFixChecked;
        private ToolStripMenuItem mnuRowFixNone;
        private ToolStripMenuItem mnuColMerge;
        private ToolStripMenuItem mnuColGroupBy;
        private ToolStripMenuItem mnuColSummaryClear;
        private ToolStripSeparator mnuColSeparator4;
        private ToolStripMenuItem mnuColCopy;
        private ToolStripMenuItem mnuColName;
        private ToolStripSeparator mnuColSeparator1;
        private ContextMenuStrip mnuOperations;
        private ToolStripMenuItem mnuOpColumnName;
        private ToolStripSeparator mnuOpSeparator1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem mnuColSummaryCount;
        private TableLayoutPanel tlpHeadline;
        private UltraGrid gridSettings;
        private UltraGrid gridResults;
#endif
        #endregion

        #region события

        #region связка отображения
        public event PrepareExecutionContextHandler PrepareOperationExecutionContext;
        #endregion

        #endregion

        #region События

        /// <summary>
        /// Конструктор навигатора
        /// </summary>
        public ClientNavigatorControl()
        {
            InitializeComponent();

            gridResults.MouseUp += gridResults_MouseUp;
            gridResults.KeyUp += gridResults_KeyUp;
            gridResults.InitializeLayout += gridResults_InitializeLayout;
            gridResults.AfterSelectChange += gridResults_AfterSelectChange;
            gridResults.CellDataError += gridResults_CellDataError;
            gridResults.CellChange += gridResults_CellChange;
            gridResults.AfterRowFilterChanged += gridResults_AfterRowFilterChanged;

            //грид с условиями
            gridSettings.CellChange += gridSettings_CellChange;
            gridSettings.InitializeLayout += gridSettings_InitializeLayout;
            gridSettings.AfterExitEditMode += gridSettings_AfterExitEditMode;
            gridSettings.AfterEnterEditMode += gridSettings_AfterEnterEditMode;
            gridSettings.MouseUp += gridSettings_MouseUp;
            gridSettings.KeyUp += gridSettings_KeyUp;
            gridSettings.ClickCellButton += gridSettings_ClickCellButton;

            // Allocated here so that the row-check handlers can rely on a non-null list before any
            // data is loaded.
            checkedRows = new List<UltraGridRow>();
            ShowRibbonMenu = true; // по умолчанию.

        }
        #endregion

        #region Изменение состояний контрола

        /// <summary>
        /// Установка состяния контрола
        /// </summary>
        /// <param name="state"></param>
        private void SetNavigatorControlState(NavigatorControlState state)
        {
            switch (state)
            {
                case NavigatorControlState.Refresh:

                    //грид с результатом
                    gridResults.Visible = false;

                    //грид с условиями запроса
                    gridSettings.Visible = false;

                    //шапка отчета
                    tlpHeadline.Visible = false;

                    if (ShowRibbonMenu)
                    {
                        btnConditions.Enabled = false;
                        btnRefresh.Enabled = false;
                    }

                    //статус
                    this.SetStatusBarInfo("Загрузка данных. Пожалуйста подождите...");
                    break;

                case NavigatorControlState.ConditionView:
                    //грид с результатом
                    gridResults.Visible = false;

                    //грид с условиями запроса
                    gridSettings.Visible = true;

                    //шапка отчета
                    tlpHeadline.Visible = false;

                    if (ShowRibbonMenu)
                    {
                        btnConditions.Enabled = true;
                        btnSettingCopy.Enabled = true;

                        //ссылка допуск без запуска запроса
                        btnConditions.Text = "Назад";
                        btnConditions.LargeImageName = "imgReturn_32";
                        btnConditions.ToolTipText = "Не применять условия запроса.\nВернуться в окно результата";

                        btnRefresh.Enabled = true;

                        // Row selection, pinning and sorting act on the results grid, which is
                        // hidden in this state.
                        popupRowSelect.Enabled = false;
                        btnRowPinning.Enabled = false;
                        btnRowUnPinning.Enabled = false;
                        popupRowSort.Enabled = false;
                    }

                    //статус
                    this.SetStatusBarInfo("Задайте условия поиска");
                    break;

                case NavigatorControlState.ResultView:

                    //грид с результатом
                    gridResults.Visible = true;

                    //грид с условиями запроса
                    gridSettings.Visible = false;

                    //шапка отчета
                    tlpHeadline.Visible = tlpHeadline.Controls.Count > 0;

                    if (ShowRibbonMenu)
                    {
                        btnConditions.Enabled = true;
                        btnSettingCopy.Enabled = false;

                        btnConditions.Text = "Найти";
                        btnConditions.LargeImageName = "imgSearch_32";
                        btnConditions.ToolTipText = "Задать условия поиска";

                        btnRefresh.Enabled = true;

                        popupRowSelect.Enabled = true;
                        btnRowPinning.Enabled = true;
                        btnRowUnPinning.Enabled = true;
                        popupRowSort.Enabled = true;
                    }

                    //статус
                    var rowCurrentCount = gridResults.DisplayLayout.Bands[0].ColumnFilters.Count == 0 ? gridResults.Rows.Count : gridResults.Rows.FilteredInRowCount;
                    this.SetStatusBarInfo("Количество записей: " + rowCurrentCount);
                    break;

                case NavigatorControlState.Disabled:
                    break;

                default:
                    if (ShowRibbonMenu)
                        btnConditions.ToolTipText = "Задать условия поиска";

                    //статус
                    this.SetStatusBarInfo(string.Empty);
                    break;
            }

            // The new state is recorded only after the visuals and status text are updated, so the
            // switch above must not read currentState expecting the new value.
            currentState = state;
            
            //сброс окна
            this.stateService.DoRefreshVisualEnvironment(this.ownerPresentationContext.Id);
        }
        #endregion

        #region методы
        public void Initialize(WorkItem workItem, IDataContext ownerFeatureContext, PresentationContext ownerPresentationContext)
        {
            if (workItem == null)
            {
                throw new ArgumentNullException("workItem");
            }

            if (ownerFeatureContext == null)
            {
                throw new ArgumentNullException("ownerFeatureContext");
            }

            if (ownerPresentationContext == null)
            {
                throw new ArgumentNullException("ownerPresentationContext");
            }

            // A second Initialize is rejected; the service fields act as the initialized flag that
            // the guarded properties above check.
            if (clientNavigatorService != null)
            {
                throw new InvalidOperationException("Client Navigator Control already initialized.");
            }
            this.workItem = workItem;
            this.ownerFeatureContext = new DataContextHelper(ownerFeatureContext);
            this.ownerPresentationContext = ownerPresentationContext;
            this.publicator = workItem.Services.Get<INavigatorPublicatorFactory>(true);
            this.clientNavigatorService = workItem.Services.Get<IClientNavigatorService>(true);
            this.operationEngineService = workItem.Services.Get<IOperationEngineService>(true);
            this.stateService = workItem.Services.Get<IUcVisualStateService>(true);
            this.commandService = workItem.Services.Get<IUcCommandService>(true);
            this.resourceManager = workItem.Services.Get<IUcResourceManagersService>(true);
            this.messageService = this.workItem.Services.Get<IUcMessageService>(true);
            this.secondaryNavigatorInfo = null;
            // The secondary navigator description is optional; when the owner context has no such
            // item the field stays null and the first request is opened.
            this.ownerFeatureContext.TryGetContextItemValue("SecondaryNavigatorInfo", true, out secondaryNavigatorInfo);
            // Ribbon tools are created only when ShowRibbonMenu is true, so that property must be
            // set before Initialize; every later use of ribbon buttons is guarded by the same
            // flag.
            if (ShowRibbonMenu)
            {
                LoadRibbonMenu();
            }
            // The control registers itself in the work item so that other parts of the work item
            // can find it.
            this.workItem.Items.Add(this);

            #region видимость колонок

            mnuVisibleAll.Name = "all";
            // The Tag holds the CheckStates value that OnClickVisibleMenu applies to column
            // visibility: all visible, none visible, or inverted.
            mnuVisibleAll.Tag = CheckStates.Checked;
            mnuVisibleAll.Text = "все видимые";
            mnuVisibleAll.Click += OnClickVisibleMenu;
            mnuVisibleAll.Image = GetImageFromResource("imgRowSelect_16_1");
            mnuVisible.Items.Add(mnuVisibleAll);

            mnuVisibleNone.Name = "none";
            mnuVisibleNone.Tag = CheckStates.Unchecked;
            mnuVisibleNone.Text = "все невидимые";
            mnuVisibleNone.Click += OnClickVisibleMenu;
            mnuVisibleNone.Image = GetImageFromResource("imgRowSelect_16_2");
            mnuVisible.Items.Add(mnuVisibleNone);

            mnuVisibleInv.Name = "inv";
            mnuVisibleInv.Tag = CheckStates.Invert;
            mnuVisibleInv.Text = "инвертировать видимость";
            mnuVisibleInv.Click += OnClickVisibleMenu;
            mnuVisibleInv.Image = GetImageFromResource("imgRowSelect_16_3");
            mnuVisible.Items.Add(mnuVisibleInv);

            #endregion

            #region картинки меню
            mnuRowSelectAll.Image = GetImageFromResource("imgRowSelect_16_1");
            mnuRowSelectNone.Image = GetImageFromResource("imgRowSelect_16_2");
            mnuRowSelectInv.Image = GetImageFromResource("imgRowSelect_16_3");
            mnuRowFixChecked.Image = GetImageFromResource("imgRowPin_16_1");
            mnuRowFixNone.Image = GetImageFromResource("imgRowUnPin_16_1");
            mnuColSummary.Image = GetImageFromResource("imgFunction");
            #endregion
        }

        /// <summary>
        /// Открытие навигатора
        /// </summary>
        /// <param name="templateAddress">Адрес шаблона</param>
        public void OpenTemplate(Uri templateAddress)
        {
            // The current request is cleared before loading so that nothing refers to the previous
            // template while it is being replaced.
            currentRequest = null;
            this.SetNavigatorControlState(NavigatorControlState.Refresh);
            this.SetStatusBarInfo("Подготовка данных к просмотру...");

            try
            {
                if (templateAddress == null)
                {
                    throw new NullReferenceException("Не задан адрес шаблона.");
                }

                // A secondary navigator description applies only to the template it names; opening
                // any other address drops it, so the first request is chosen instead of a named
                // one.
                if (secondaryNavigatorInfo != null && templateAddress.AbsoluteUri != secondaryNavigatorInfo.TemplateReference)
                {
                    secondaryNavigatorInfo = null;
                }

                TemplateAddress = templateAddress;
                //Получение параметров шаблона навигатора
                NavigatorResult navigatorParameterResult = this.ClientNavigatorService.GetNavigatorParameters(Publicator, TemplateAddress);
                // Parameters start empty and are rebuilt on every open, so values from a
                // previously opened template never leak into the next one.
                parameters = new NavigatorParameters(null);
                var dcParameter = new DataContextHelper(parameters);
                if (navigatorParameterResult.NavigatorParameters != null)
                {
                    foreach (var param in navigatorParameterResult.NavigatorParameters)
                    {
                        var templParam = (TemplateParameterBase)param;
                        var item = dcParameter.Acquire(templParam.Name, templParam.ValueType);
                        // Each parameter first gets the template default, then is overwritten by
                        // the owner context item named by InName, but only when that item's type
                        // can be assigned to the parameter's type; otherwise the default stays.
                        item.ItemValue = templParam.ParameterValue;
                        IDataContextItem sourceItem;
                        if(ownerFeatureContext.TryGetItem(templParam.InName, out sourceItem) && item.ItemType.IsAssignableFrom(sourceItem.ItemType))
                        {
                            item.ItemValue = sourceItem.ItemValue;
                        }
                    }
                }

                //Получение результата шаблона навигатора
                result = this.ClientNavigatorService.OpenNavigatorTemplate(Publicator, TemplateAddress, parameters);

                //Получение списка запросов шаблона навигатора
                int currentIndex = -1;
                FillRequestPopup(result);
                if (this.secondaryNavigatorInfo == null)
                {
                    currentIndex = 0;
                }
                else
                {
                    // Requests are matched by exact, case-sensitive name; the first match wins if
                    // names repeat.
                    for (int i = 0; i < result.Requests.Count; i++)
                    {
                        if (result.Requests[i].Name == this.secondaryNavigatorInfo.RequestName)
                        {
                            currentIndex = i;
                            break;
                        }
                    }

                    // A named request that is absent is treated as an error rather than falling
                    // back to the first request.
                    if (currentIndex == -1)
                    {
                        throw new InvalidOperationException(string.Format("В шаблоне запроса не найден запрос вторичного наавигатора с именем '{0}'", this.secondaryNavigatorInfo.RequestName));
                    }
                }
                ChangeRequest(currentIndex);
            }
            catch (Exception ex)
            {
                this.ShowMessageWithLog("Обновление данных", "Возникла ошибка при подготовке данных.Работа с навигатором невозможна." + Environment.NewLine
                         + ex.Message, MessageCategory.Error);
            }
        }

        /// <summary>
        /// Изменение запроса
        /// </summary>
        /// <param name="index"></param>
        private void ChangeRequest(int index)
        {
            // Throws if index is outside result.Requests; OpenTemplate passes 0 even when the
            // request list is empty, and that exception is caught there and shown as a message.
            NavigatorRequest req = result.Requests[index];

            // Both grids are unbound before the new request is prepared, so layout events from the
            // previous request do not fire against the new settings.
            this.gridResults.DataSource = null;
            this.gridSettings.DataSource = null;
            
            currentRequest = req;
            //текущее предстаиление - из оригинального шаблона
            currentRequestPresentation = req.Presentations[0];

            PrepareSettings(req, false);

            //выводим условия
            if (req.CanExecute || req.QueryConditions.Count == 0)
            {
                RefreshData(req);
            }
            else
            {
                SetNavigatorControlState(NavigatorControlState.ConditionView);
            }

            if (ShowRibbonMenu)
            {
                // btnConditions is enabled only when results were bound, so right after switching
                // to a request that waits for conditions there is no result view to go back to.
                btnConditions.Enabled = this.gridResults.DataSource != null;

                popupRequests.ToolTipText = "Выбрать запрос (текущий: '" + req.Caption + "')";
                foreach (var button in popupRequestList)
                {
                    // Every request button is reset to frame -1 before the current one is marked
                    // with frame 0, so exactly one request shows as selected.
                    button.ToolFrame = (UcRibbonToolFrame)(-1);
                }

                // Operations are rebuilt for the chosen request index before the selection mark is
                // set; popupRequestList is indexed in the same order as result.Requests, which
                // FillRequestPopup is relied on to keep.
                FillOperations(result, index);
                popupRequestList[index].ToolFrame = (UcRibbonToolFrame)0;//Базовое значение "Флаг выбранного элемента" в меню выбора запроса
            }

            ownerPresentationContext.WindowTitle = req.Caption;

            this.stateService.DoRefreshVisualEnvironment(this.ownerPresentationContext.Id);
        }
        #endregion

        #region Вспомогательные методы

        /// <summary>
        /// Подготовка клипборда оепраций с гридом
        /// </summary>
        /// <returns></returns>
        private bool PrepareClipboardOperations()
        {
            // Separators are reset on every call so that a setting from an earlier copy does not
            // carry over into the next one.
            gridResults.DisplayLayout.ClipboardRowSeparator = null;
            gridResults.DisplayLayout.ClipboardCellDelimiter = null;
            gridResults.DisplayLayout.ClipboardCellSeparator = null;

            // Cells are copied as one comma-joined list only when they all come from a single
            // column; a selection that spans several columns, or that is empty, makes the method
            // return false.
            if (selectedType == typeof(UltraGridCell))
            {
                if (gridResults.Selected.Cells.Count == 0)
                {
                    return false;
                }

                var col = gridResults.Selected.Cells[0].Column;
                foreach (UltraGridCell row in gridResults.Selected.Cells)
                {
                    if (col != row.Column)
                    {
                        return false;
                    }
                }
                gridResults.DisplayLayout.ClipboardRowSeparator = ",";
            }
            else if (selectedType == typeof(UltraGridColumn))
            {
                // A selected column is always copied as a comma-separated list of its values.
                gridResults.DisplayLayout.ClipboardRowSeparator = ",";
            }
            return true;
        }
        #endregion

        
        #region обработка выполнения операций
        /// <summary>
        /// Выполнение операции
        /// </summary>
        private void OnClickOperationMenu(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            // The menu item's Name holds the index into operationList, so the order of
            // operationList must match the order in which the menu items were numbered.
            var index = Convert.ToInt32(item.Name);
            ExecuteOperation(operationList[index]);
        }

        #endregion
    }
}
