/*
 * Builds the navigator's ribbon tab in one pass. It creates popup, button and check-button
 * contexts bound to ownerPresentationContext and lists them by ItemName in four groups on a single
 * tab. It then registers every created element in the context's visualization collection and makes
 * the tab active. Finally it calls RegisterPublishers and asks stateService to refresh the visual
 * environment for the context Id. Groups and popups refer to tools only by ItemName, so each tool
 * is constructed before the ToolList that names it.
 */
using System.Collections.Generic;
using System.Windows.Forms;


using CommonComponents.Uc.Infrastructure.Interface.UI;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;


using CommonComponents.Navigator;
using System.Data.Common;

using CommonComponents.Shared;

namespace CommonComponents.Navigator
{
    /// <summary>
    /// Представление WorkItem-а
    /// </summary>
    public partial class ClientNavigatorControl : UserControl
    {
        #region Панель инструментов
        /// <summary>
        /// Assigns every ribbon field of the control, then registers them, selects the tab, runs
        /// RegisterPublishers and refreshes. Those last steps rely on all fields being assigned
        /// first. Each call builds fresh contexts and adds them to UiVisualizationCollection again.
        /// </summary>
        internal void LoadRibbonMenu()
        {

            // The tab's ItemName, built from "NavigatorTab", is what ActiveMenuTab is set to at
            // the end. Its tooltip shows the owner context's WindowTitle rather than fixed text.
            tabNavigator = new UcRibbonTabContext(ownerPresentationContext, "NavigatorTab");
            tabNavigator.Text = "Навигатор";
            tabNavigator.ToolTipText = ownerPresentationContext.WindowTitle;
            tabNavigator.Visible = true;
            tabNavigator.Order = 1;

            // Every tool in this method shares the same ResourceManagerName string alongside its
            // own image name.
            popupRequests = new UcRibbonPopupToolContext(ownerPresentationContext, "Requests");
            popupRequests.ResourceManagerName = "RecourceManager: Navigator";
            popupRequests.Text = "Группа запросов";
            popupRequests.LargeImageName = "imgRequests_32";
            popupRequests.ToolTipText = "Выбрать запрос";
            // Enabled only while secondaryNavigatorInfo is null, so both this popup and
            // popupOperations start disabled whenever that value is set. No items are added to
            // this popup's ToolList here.
            popupRequests.Enabled = secondaryNavigatorInfo == null;

            // The navigation group holds a single large entry, the requests popup, named by its
            // ItemName.
            groupNavigation = tabNavigator.AddGroup("groupNavigation");
            groupNavigation.Text = "Навигация";
            groupNavigation.Visible = true;
            groupNavigation.ToolList.AddRange(new UcRibbonToolInstanceSettings[]
            {
                 new UcRibbonToolInstanceSettings(popupRequests.ItemName, UcRibbonToolSize.Large),

            });

            // Shares the enabling rule of popupRequests. Its ToolList is left empty in this
            // method.
            popupOperations = new UcRibbonPopupToolContext(ownerPresentationContext, "Operations");
            popupOperations.ResourceManagerName = "RecourceManager: Navigator";
            popupOperations.Text = "Режимы";
            popupOperations.LargeImageName = "imgOperation_32";
            popupOperations.ToolTipText = "Выполнить режим";
            popupOperations.Enabled = secondaryNavigatorInfo == null;

            // Each button context takes an item name and a second name built on the same pattern,
            // for example "RefreshButton" with "RefreshCommand".
            btnRefresh = new UcRibbonButtonToolContext(ownerPresentationContext, "RefreshButton", "RefreshCommand");
            btnRefresh.ResourceManagerName = "RecourceManager: Navigator";
            btnRefresh.Text = "Обновить";
            btnRefresh.LargeImageName = "imgRefresh_32";
            btnRefresh.ToolTipText = "Обновить данные запроса";

            btnConditions = new UcRibbonButtonToolContext(ownerPresentationContext, "ConditionsButton", "ConditionsCommand");
            btnConditions.ResourceManagerName = "RecourceManager: Navigator";
            btnConditions.Text = "Найти";
            btnConditions.LargeImageName = "imgSearch_32";
            btnConditions.ToolTipText = "Задать условия поиска";

            // The three row-selection buttons set only SmallImageName and are not placed in any
            // group directly; they appear only through popupRowSelect's ToolList below.
            btnRowSelectAll = new UcRibbonButtonToolContext(ownerPresentationContext, "RowSelectAllButton", "RowSelectAllCommand");
            btnRowSelectAll.ResourceManagerName = "RecourceManager: Navigator";
            btnRowSelectAll.Text = "Выбрать все строки";
            btnRowSelectAll.SmallImageName = "imgRowSelect_16_1";
            btnRowSelectAll.ToolTipText = "Выбрать все строки";

            btnRowSelectNone = new UcRibbonButtonToolContext(ownerPresentationContext, "RowSelectNoneButton", "RowSelectNoneCommand");
            btnRowSelectNone.ResourceManagerName = "RecourceManager: Navigator";
            btnRowSelectNone.Text = "Отменить выборку";
            btnRowSelectNone.SmallImageName = "imgRowSelect_16_2";
            btnRowSelectNone.ToolTipText = "Отменить выборку строк";

            btnRowSelectInv = new UcRibbonButtonToolContext(ownerPresentationContext, "RowSelectInvButton", "RowSelectInvCommand");
            btnRowSelectInv.ResourceManagerName = "RecourceManager: Navigator";
            btnRowSelectInv.Text = "Инвертировать выбанные";
            btnRowSelectInv.SmallImageName = "imgRowSelect_16_3";
            btnRowSelectInv.ToolTipText = "Инвертировать выбанные строки";

            popupRowSelect = new UcRibbonPopupToolContext(ownerPresentationContext, "RowSelect");
            popupRowSelect.ResourceManagerName = "RecourceManager: Navigator";
            popupRowSelect.Text = "Выбрать";
            popupRowSelect.LargeImageName = "imgRowSelect_32";
            popupRowSelect.ToolTipText = "Выбрать строки";
            // Entries added without a size argument use the settings' default size, unlike the
            // group entries that pass UcRibbonToolSize explicitly.
            popupRowSelect.ToolList.AddRange(new UcRibbonToolInstanceSettings[]
            {
                new UcRibbonToolInstanceSettings(btnRowSelectAll.ItemName),              
                new UcRibbonToolInstanceSettings(btnRowSelectNone.ItemName),
                new UcRibbonToolInstanceSettings(btnRowSelectInv.ItemName),
            });

            // The pin and unpin buttons are put straight into groupData with
            // UcRibbonToolSize.ImageOnly, so only their small images are shown there.
            btnRowPinning = new UcRibbonButtonToolContext(ownerPresentationContext, "RowPinningButton", "RowPinningCommand");
            btnRowPinning.ResourceManagerName = "RecourceManager: Navigator";
            btnRowPinning.Text = "Зафиксировать выбанные";
            btnRowPinning.SmallImageName = "imgRowPin_16";
            btnRowPinning.ToolTipText = "Зафиксировать выбранные строки";

            btnRowUnPinning = new UcRibbonButtonToolContext(ownerPresentationContext, "RowUnPinningButton", "RowUnPinningCommand");
            btnRowUnPinning.ResourceManagerName = "RecourceManager: Navigator";
            btnRowUnPinning.Text = "Отменить фиксацию";
            btnRowUnPinning.SmallImageName = "imgRowUnPin_16";
            btnRowUnPinning.ToolTipText = "Отменить фиксацию строк";

            groupData = tabNavigator.AddGroup("groupData");
            groupData.Text = "Работа с данными";
            groupData.Visible = true;
            // IsFirstInGroup on btnRefresh and on popupRowSelect marks where a new section starts.
            // The group therefore splits into operations; refresh with conditions; and row
            // selection with pin and unpin.
            groupData.ToolList.AddRange(new UcRibbonToolInstanceSettings[]
            {
                 new UcRibbonToolInstanceSettings(popupOperations.ItemName, UcRibbonToolSize.Large),               
                 new UcRibbonToolInstanceSettings(btnRefresh.ItemName, UcRibbonToolSize.Large) {IsFirstInGroup = true},
                 new UcRibbonToolInstanceSettings(btnConditions.ItemName, UcRibbonToolSize.Large),
                 new UcRibbonToolInstanceSettings(popupRowSelect.ItemName, UcRibbonToolSize.Large){IsFirstInGroup = true},
                 new UcRibbonToolInstanceSettings(btnRowPinning.ItemName, UcRibbonToolSize.ImageOnly),
                 new UcRibbonToolInstanceSettings(btnRowUnPinning.ItemName, UcRibbonToolSize.ImageOnly),
            });

            // The four sort buttons below use small images only and are reachable solely through
            // popupRowSort.
            btnSortAsc = new UcRibbonButtonToolContext(ownerPresentationContext, "SortAscButton", "SortAscCommand");
            btnSortAsc.ResourceManagerName = "RecourceManager: Navigator";
            btnSortAsc.Text = "По возрастанию";
            btnSortAsc.SmallImageName = "imgSort_16_1";
            btnSortAsc.ToolTipText = "Сортировать по возрастанию";
            btnSortDesc = new UcRibbonButtonToolContext(ownerPresentationContext, "SortDescButton", "SortDescCommand");
            btnSortDesc.ResourceManagerName = "RecourceManager: Navigator";
            btnSortDesc.Text = "По убыванию";
            btnSortDesc.SmallImageName = "imgSort_16_2";
            btnSortDesc.ToolTipText = "Сортировать по убыванию";


            btnSortNone = new UcRibbonButtonToolContext(ownerPresentationContext, "SortNoneButton", "SortNoneCommand");
            btnSortNone.ResourceManagerName = "RecourceManager: Navigator";
            btnSortNone.Text = "Без сортировки";
            btnSortNone.SmallImageName = "imgSort_16_3";
            btnSortNone.ToolTipText = "Без сортировки";

            btnSort = new UcRibbonButtonToolContext(ownerPresentationContext, "SortButton", "SortCommand");
            btnSort.ResourceManagerName = "RecourceManager: Navigator";
            btnSort.Text = "Настроить сортировку...";
            btnSort.SmallImageName = "imgSort_16_4";
            btnSort.ToolTipText = "Настроить порядок сортировки";

            // The filter tool is the only check-button context here, unlike the plain buttons
            // around it, so it can hold a pressed state.
            btnFilter = new UcRibbonCheckButtonToolContext(ownerPresentationContext, "FilterButton", "FilterCommand");
            btnFilter.ResourceManagerName = "RecourceManager: Navigator";
            btnFilter.Text = "Фильтр";
            btnFilter.SmallImageName = "imgFilter_16";
            btnFilter.ToolTipText = "Показать строку фильтрации данных";

            // Starts disabled and has no image; nothing in this method enables it.
            btnFilterNone = new UcRibbonButtonToolContext(ownerPresentationContext, "FilterNoneButton", "FilterNoneCommand");
            btnFilterNone.ResourceManagerName = "RecourceManager: Navigator";
            btnFilterNone.Text = "Удалить";
            btnFilterNone.ToolTipText = "Удалить фильтр";
            btnFilterNone.Enabled = false;

            // Like btnFilterNone, this button starts disabled and has no image set.
            btnFilterClear = new UcRibbonButtonToolContext(ownerPresentationContext, "FilterClearButton", "FilterClearCommand");
            btnFilterClear.ResourceManagerName = "RecourceManager: Navigator";
            btnFilterClear.Text = "Очистить все";
            btnFilterClear.ToolTipText = "Очистить все условия фильтрации";
            btnFilterClear.Enabled = false;

            popupRowSort = new UcRibbonPopupToolContext(ownerPresentationContext, "RowSort");
            popupRowSort.ResourceManagerName = "RecourceManager: Navigator";
            popupRowSort.Text = "Сортировка и фильтр";
            popupRowSort.LargeImageName = "imgSort_32_2";
            popupRowSort.ToolTipText = "Сортировка и фильтр";
            // IsFirstInGroup on the filter entry separates the four sort commands from the three
            // filter commands inside the popup.
            popupRowSort.ToolList.AddRange(new UcRibbonToolInstanceSettings[]
            {
                new UcRibbonToolInstanceSettings(btnSortAsc.ItemName),             
                new UcRibbonToolInstanceSettings(btnSortDesc.ItemName),
                new UcRibbonToolInstanceSettings(btnSortNone.ItemName),
                new UcRibbonToolInstanceSettings(btnSort.ItemName),
                new UcRibbonToolInstanceSettings(btnFilter.ItemName) {IsFirstInGroup = true},
                new UcRibbonToolInstanceSettings(btnFilterNone.ItemName),
                new UcRibbonToolInstanceSettings(btnFilterClear.ItemName),
            });

            btnDataExportXls = new UcRibbonButtonToolContext(ownerPresentationContext, "ExportXlsButton", "ExportXlsCommand");
            btnDataExportXls.ResourceManagerName = "RecourceManager: Navigator";
            btnDataExportXls.Text = "Microsoft Excel";
            btnDataExportXls.SmallImageName = "imgExcel_16";
            btnDataExportXls.ToolTipText = "Экспорт данных в MS Excel";

            btnDataExportPdf = new UcRibbonButtonToolContext(ownerPresentationContext, "ExportPdfButton", "ExportPdfCommand");
            btnDataExportPdf.ResourceManagerName = "RecourceManager: Navigator";
            btnDataExportPdf.Text = "Формат PDF";
            btnDataExportPdf.SmallImageName = "imgPdf_16";
            btnDataExportPdf.ToolTipText = "Экспорт данных в файл PDF";

            // Unlike the other popups, this one is constructed with a second name,
            // "DataExportCommand". It also uses the SplitButton arrow style, so the popup carries
            // its own command next to the drop-down holding the Excel and PDF entries.
            popupDataExport = new UcRibbonPopupToolContext(ownerPresentationContext, "DataExportButton", "DataExportCommand");
            popupDataExport.ResourceManagerName = "RecourceManager: Navigator";
            popupDataExport.Text = "Экспорт";
            popupDataExport.LargeImageName = "imgDataExport_32";
            popupDataExport.ToolTipText = "Экспорт данных";
            popupDataExport.DropDownArrowStyle = UcRibbonDropDownArrowStyle.SplitButton;
            popupDataExport.ToolList.AddRange(new UcRibbonToolInstanceSettings[]
            {
                new UcRibbonToolInstanceSettings(btnDataExportXls.ItemName),              
                new UcRibbonToolInstanceSettings(btnDataExportPdf.ItemName),
            });

            // The field is groupResults but the item name passed is "groupSort"; the group is
            // found by that item name, not by the field name.
            groupResults = tabNavigator.AddGroup("groupSort");
            groupResults.Text = "Результаты запроса";
            groupResults.Visible = true;
            groupResults.ToolList.AddRange(new UcRibbonToolInstanceSettings[]
            {
                new UcRibbonToolInstanceSettings(popupRowSort.ItemName,UcRibbonToolSize.Large),
                new UcRibbonToolInstanceSettings(popupDataExport.ItemName,UcRibbonToolSize.Large),

            });

            // The restore and copy buttons are listed in groupCondition without a size, so they
            // take the default size there.
            btnConditionRestore = new UcRibbonButtonToolContext(ownerPresentationContext, "ConditionRestoreButton", "ConditionRestoreCommand");
            btnConditionRestore.ResourceManagerName = "RecourceManager: Navigator";
            btnConditionRestore.Text = "По умолчанию";
            btnConditionRestore.SmallImageName = "imgRestore_16";
            btnConditionRestore.ToolTipText = "Восстановить условия по умолчанию";


            btnSettingCopy = new UcRibbonButtonToolContext(ownerPresentationContext, "SettingCopyButton", "SettingCopyCommand");
            btnSettingCopy.ResourceManagerName = "RecourceManager: Navigator";
            btnSettingCopy.Text = "Копировать";
            btnSettingCopy.SmallImageName = "imgCopy_16";
            btnSettingCopy.ToolTipText = "Создать копию реквизита";

            // The last of the four groups; each group is created through tabNavigator.AddGroup,
            // which ties it to this tab.
            groupCondition = tabNavigator.AddGroup("groupCondition");
            groupCondition.Text = "Задание условий";
            groupCondition.Visible = true;
            groupCondition.ToolList.AddRange(new UcRibbonToolInstanceSettings[]
            {
                 new UcRibbonToolInstanceSettings(btnConditionRestore.ItemName),
                new UcRibbonToolInstanceSettings(btnSettingCopy.ItemName),
            });

            // The array names all 28 contexts created above, from the tab and its groups to every
            // popup and button, including tools reachable only inside popups. The tab itself is
            // listed last.
            ownerPresentationContext.UiVisualizationCollection.AddRange(new VisualizationElementBase[]
            {
                groupNavigation,popupRequests,
                groupData,popupOperations,btnRefresh,btnConditions,popupRowSelect,btnRowSelectAll,btnRowSelectNone,btnRowSelectInv,
                btnRowPinning, btnRowUnPinning,
                popupDataExport,btnDataExportXls,btnDataExportPdf,groupResults,
                popupRowSort,btnSortAsc,btnSortDesc,btnSortNone,btnSort,btnFilter,btnFilterNone,btnFilterClear,
                groupCondition,btnConditionRestore,btnSettingCopy,
                tabNavigator,
        });

            // Runs after registration so that the active tab is an ItemName already present in
            // UiVisualizationCollection.
            ownerPresentationContext.ActiveMenuTab = tabNavigator.ItemName;

            // Called only after every ribbon field has been assigned and registered.
            RegisterPublishers();

            // Last step: the visual environment is refreshed for this context's Id once the tab,
            // groups, tools and active tab are all in place.
            stateService.DoRefreshVisualEnvironment(ownerPresentationContext.Id);
        }
        #endregion
    }

}
