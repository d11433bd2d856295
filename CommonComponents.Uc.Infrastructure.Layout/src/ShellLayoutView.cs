/*
 * Builds the application shell: a ribbon toolbar workspace, a left navigation task pane, a central
 * window workspace, a status bar and a popup window tree, and keeps them in step with the
 * framework's command and visual-state services. Initialize adds two nested providers to the root
 * work item and hands them this view. The ribbon provider turns tab, tool and ribbon contexts into
 * controllers that create, update and remove ribbon objects. The status provider copies the active
 * presentation context into the status bar, progress bar, window title and selected ribbon tab.
 * The Presenter setter must run before any tool controller is built, and OnLoad needs a parent
 * form because the toolbars and the status bar are moved onto it. Task pane width, ribbon
 * minimized state and group header count are read from and written to user options.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using Microsoft.Practices.ObjectBuilder;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Infragistics.Practices.CompositeUI.WinForms;
using CommonComponents.Uc.Cab;
using Extension = CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.UI;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Layout.Properties;

namespace CommonComponents.Uc.Infrastructure.Layout {

    /// <summary>
    /// The view class for the shell layout smart part.
    /// </summary>
    [SmartPart]
    [RegisterPublishers(new string[] {
        "command: UnifiedClient.CAI.Interface.WindowNavigationBack",
        "command: UnifiedClient.CAI.Interface.NavigationForward",
        "command: UnifiedClient.CAI.Interface.NavigationUp",
        "command: UnifiedClient.CAI.Interface.ShowServiceProfile",
        "command: UnifiedClient.CAI.Interface.ShowServiceJournal",
        "command: UnifiedClient.CAI.Interface.ApplicationExit"
    })]
    public partial class ShellLayoutView : UserControl, IUnifiedClientApplicationClosingSubscriber
    {
        #region Нативные зависимости

        #region Классы

        // Wraps one of the ribbon's tool collections so publishers can pick a target collection by
        // container name through toolsContainerDictionary.
        private class UcRibbonToolsContainer : IDisposable
        {
            private ToolsCollection toolsCollection;

            /// <summary>
            /// Null is rejected here, so code reading ToolsCollection later never has to check for
            /// it.
            /// </summary>
            public UcRibbonToolsContainer(ToolsCollection toolsCollection) {
                if (toolsCollection == null) {
                    throw new ArgumentNullException("toolsCollection");
                }
                this.toolsCollection = toolsCollection;
            }

            public ToolsCollection ToolsCollection {
                get { return toolsCollection; }
            }

            public void Dispose() {
            }
        }

        // Holds a ribbon group collection under a name, with the same null guard as the tools
        // container.
        private class UcRibbonGroupsContainer
        {
            private RibbonGroupCollection groupCollection;

            public UcRibbonGroupsContainer(RibbonGroupCollection groupCollection) {
                if (groupCollection == null) {
                    throw new ArgumentNullException("groupCollection");
                }
                this.groupCollection = groupCollection;
            }

            public RibbonGroupCollection GroupCollection {
                get { return groupCollection; }
            }
        }
        #endregion
        #region Провайдеры

        // Visualization provider for ribbon elements; it answers for three provider names and
        // builds one controller per context it is given.
        [Extension.CabWeakReferenceProvider()]
        private class RibbonCommandNodeVisualizationProvider : IVisualizationElementProvider
        {
            
            /// <summary>
            /// CheckSupportProviderName compares against these names with case-sensitive string
            /// equality, so a name differing only in case is not supported.
            /// </summary>
            public const string STR_RibonTabProvider    = "InfragisticRibonTabProvider";
            public const string STR_RibonButtonProvider = "InfragisticRibonButtonProvider";
            public const string STR_RibonProvider = "InfragisticRibonProvider";

            private Guid id;
            private ShellLayoutView view;

            public RibbonCommandNodeVisualizationProvider() {
            }

            /// <summary>
            /// The id is created here rather than in the constructor, so ProviderId only has a
            /// meaningful value once SetView has run; each further call gives a new id. Initialize
            /// calls this straight after the provider is added to the root work item.
            /// </summary>
            internal void SetView(ShellLayoutView view) {
                id = Guid.NewGuid();
                this.view = view;
            }

            #region IVisualizationElementProvider Members

            public Guid ProviderId {
                get { return id; }
            }

            public bool CheckSupportProviderName(string providerName) {
                return
                    providerName == STR_RibonTabProvider ||
                    providerName == STR_RibonButtonProvider ||
                    providerName == STR_RibonProvider;
            }

            /// <summary>
            /// Types are tested in the order tab, tool, ribbon and the first match wins. Every
            /// controller reads view.toolbarWorkspace, so SetView must already have been called. A
            /// null element raises ArgumentNullException; any other unsupported type raises
            /// InvalidCastException.
            /// </summary>
            public IVisualizationElementController CreateVisualization(ICommandCallerConstructor callerConstructor, VisualizationElementBase element) {
                if (element == null) {
                    throw new ArgumentNullException("element");
                }
                
                if (element is UcRibbonTabContext) {
                    return new TabController(callerConstructor, view, element as UcRibbonTabContext);
                }
                if (element is UcRibbonToolContext) {
                    return new ButtonController(callerConstructor, view, element as UcRibbonToolContext);
                }
                if (element is RibbonVisualizationContext) {
                    return new RibbonController(callerConstructor, view, element as RibbonVisualizationContext);
                }
                throw new InvalidCastException(String.Format("The type [{0}] is not supported.", element.GetType().FullName));
            }
            #endregion
        }

        // Keeps one RibbonTab, keyed by the context's ItemName, and its groups in line with a
        // UcRibbonTabContext. A tab or group is shown only while the command set is visible and
        // the context's own Visible flag is set.
        private class TabController : IVisualizationElementController
        {

            private Ribbon ribbon;
            private RibbonTab tab;
            private bool commandSetVisible;
            private bool commandSetEnabled;
            private UcRibbonTabContext context;

            /// <summary>
            /// Both flags are set before Refresh because Refresh reads commandSetVisible. The tab
            /// therefore starts hidden until OnChangeCommandSetVisible(true) is called.
            /// </summary>
            public TabController(ICommandCallerConstructor callerConstructor, ShellLayoutView view, UcRibbonTabContext context) {
                this.ribbon = view.toolbarWorkspace.Ribbon;
                
                this.context = context;
                commandSetVisible = false;
                commandSetEnabled = true;
                Refresh();
            }

            public void Refresh() {
                // A new tab goes in front of the first existing tab whose MergeOrder is greater
                // than the context's Order. For example, with tabs ordered 10, 20 and 30 and Order
                // 15, it is inserted at the index of the tab with 20. If no tab has a greater
                // order and no tab is held yet, it is appended at the end.
                if (!ribbon.Tabs.Exists(context.ItemName)) {
                    foreach (RibbonTab existingTab in ribbon.Tabs) {
                        if (existingTab.MergeOrder > context.Order) {
                            this.tab = ribbon.Tabs.Insert(existingTab.Index, context.ItemName);
                            break;
                        }
                    }
                    if (this.tab == null) {
                        this.tab = ribbon.Tabs.Add(context.ItemName);
                    }
                } else {
                    // An existing tab with the same key is reused, so a second controller for the
                    // same ItemName drives the same RibbonTab.
                    tab = ribbon.Tabs[context.ItemName];
                }
                // Caption, order, visibility and key tip are applied again on every Refresh, so
                // changes made to the context show up on the next call.
                tab.Caption = context.Text;
                tab.MergeOrder = context.Order;
                tab.Visible = commandSetVisible && context.Visible;
                tab.KeyTip = context.KeyTip;

                // Group entries are only instances of tools already defined in the ribbon's root
                // tool collection. A key not found there is skipped without error, so a tool
                // controller has to add its tool before the tab is refreshed for that tool to
                // appear.
                RootToolsCollection toolList = ribbon.ToolbarsManager.Tools;
                // Groups are matched by ItemName and created when missing. Groups on the tab that
                // are no longer in the context are left in place.
                foreach (UcRibbonGroupContext groupContext in context.GetGroupCollection()) {
                    RibbonGroup group;
                    if (!tab.Groups.Exists(groupContext.ItemName)) {
                        group = tab.Groups.Add(groupContext.ItemName);
                    } else {
                        group = tab.Groups[groupContext.ItemName];
                    }
                    group.Visible = commandSetVisible && groupContext.Visible;
                    group.Caption = groupContext.Text;
                    group.MergeOrder = groupContext.Order;
                    group.KeyTip = groupContext.KeyTip;
                    // These casts map the context's values onto the Infragistics enums by number,
                    // so the context's values must match the Infragistics members.
                    group.PreferredToolSize = (RibbonToolSize)groupContext.PreferredToolSize;
                    group.LayoutAlignment = (RibbonGroupLayoutAlignment)groupContext.LayoutAlignment;
                    group.LayoutDirection = (RibbonGroupToolLayoutDirection)groupContext.LayoutDirection;
                    group.DialogBoxLauncherKey = groupContext.DialogBoxLaucherKey;

                    //Убираем все старые инструменты из группы.
                    group.Tools.Clear();
                    
                    // The group was emptied just above, so instances are rebuilt in ToolList
                    // order. A null Caption or ButtonGroup leaves the new instance's default value
                    // in place.
                    foreach (UcRibbonToolInstanceSettings item in groupContext.ToolList) {
                        if (toolList.Exists(item.Key)) {
                            ToolBase tool = group.Tools.AddTool(item.Key);
                            if (item.Caption != null) {
                                tool.InstanceProps.Caption = item.Caption;
                            }

                            if (item.ButtonGroup != null) {
                                tool.InstanceProps.ButtonGroup = item.ButtonGroup;
                            }
                            tool.InstanceProps.IsFirstInGroup = item.IsFirstInGroup;
                            tool.InstanceProps.DisplayStyle = (ToolDisplayStyle)item.DisplayStyle;
                            tool.InstanceProps.MinimumSizeOnRibbon = (RibbonToolSize)item.MinimumSize;
                            tool.InstanceProps.PreferredSizeOnRibbon = (RibbonToolSize)item.PreferredSize;
                            tool.InstanceProps.RecentlyUsed = item.RecentlyUsed;
                            tool.InstanceProps.KeyTip = item.KeyTip;
                        }
                    }
                }
            }
                        
            public RibbonTab Tab {
                get {
                    return tab;
                }
            }
            
            #region IVisualizationElementController Members

            /// <summary>
            /// Returns the key that Refresh set from context.ItemName; it needs a tab and so is
            /// valid only after the constructor's Refresh.
            /// </summary>
            public string Name {
                get { return tab.Key; }
            }

            /// <summary>
            /// Removes the tab through its own Ribbon reference, which drops the groups and tool
            /// instances added to it.
            /// </summary>
            public void Destroy(){
                
                tab.Ribbon.Tabs.Remove(tab);
            }
            
            /// <summary>
            /// The flag is stored before the null check so a later Refresh still uses it. Only
            /// groups that already exist on the tab are updated; missing ones are skipped.
            /// </summary>
            public void OnChangeCommandSetVisible(bool value) {
                commandSetVisible = value;
                if (tab == null) {
                    return;
                }
                tab.Visible = commandSetVisible && context.Visible;

                RibbonGroup group;
                foreach (UcRibbonGroupContext groupContext in context.GetGroupCollection()) {
                    if (tab.Groups.Exists(groupContext.ItemName)) {
                        group = tab.Groups[groupContext.ItemName];
                    } else {
                        continue;
                    }
                    group.Visible = commandSetVisible && groupContext.Visible;
                }
            }

            /// <summary>
            /// Only the flag is stored; nothing on the tab or its groups is changed by it.
            /// </summary>
            public void OnChangeCommandSetEnabled(bool value) {
                commandSetEnabled = value;
                if (tab == null) {
                    return;
                }
            }

            #endregion
        }

        // Merges a separate UltraToolbarsManager, taken from the context, into the shell ribbon by
        // making it the ActiveMdiChildManager while the command set is visible, and unmerges it
        // otherwise. The merged flag makes repeated Refresh or Destroy calls do nothing.
        private class RibbonController : IVisualizationElementController {

            private Ribbon ribbon;
            private UltraToolbarsManager item;
            private bool commandSetVisible;
            private bool commandSetEnabled;
            private RibbonVisualizationContext context;
            private bool merged;
            /// <summary>
            /// Maps each tool key of the child manager to the shortcut it had when first seen, so
            /// merging can put the child's shortcuts back.
            /// </summary>
            private Dictionary<string, Shortcut> shortcutData;

            public RibbonController(ICommandCallerConstructor callerConstructor, ShellLayoutView view, RibbonVisualizationContext context) {
                this.ribbon = view.toolbarWorkspace.Ribbon;
                this.context = context;
                // The as cast leaves item null when the context's manager is of another type;
                // Refresh then only calls Destroy.
                item = this.context.ToolBarManager as UltraToolbarsManager;
                commandSetVisible = false;
                commandSetEnabled = true;
                shortcutData = new Dictionary<string, Shortcut>();
                Refresh();
            }

            /// <summary>
            /// Only keys not yet present are added, so the value captured at the first merge is
            /// kept across later merges.
            /// </summary>
            private void SaveRibbonShortcuts() {
                if (shortcutData == null) {
                    throw new InvalidOperationException();
                }

                foreach (ToolBase theTool in item.Tools) {
                    if (!shortcutData.ContainsKey(theTool.Key)) {
                        shortcutData.Add(theTool.Key, theTool.SharedProps.Shortcut);
                    }
                }
            }

            /// <summary>
            /// Writes every saved shortcut back onto the child manager's tools by key.
            /// </summary>
            private void RestoreRibbonShortcuts() {
                if (shortcutData == null) {
                    throw new InvalidOperationException();
                }

                foreach (string toolKey in shortcutData.Keys) {
                    item.Tools[toolKey].SharedProps.Shortcut = shortcutData[toolKey];
                }
            }

            #region IVisualizationElementController Members

            public string Name {
                get { return context.ItemName; }
            }

            /// <summary>
            /// Вызывается при изменении состояния набора команд, доступного для текущего элемента пользовательского интерфейса.
            /// </summary>
            /// <param name="value">Новое значение <see cref="ICommandSet.Visible"/>.</param>
            public void OnChangeCommandSetVisible(bool value) {
                // This only records the flag; the merge or unmerge happens on the next Refresh
                // call.
                commandSetVisible = value;
            }

            /// <summary>
            /// Вызывается при изменении состояния набора команд, доступного для текущего элемента пользовательского интерфейса.
            /// </summary>
            /// <param name="value">Новое значение <see cref="ICommandSet.Enabled"/>.</param>
            public void OnChangeCommandSetEnabled(bool value) {
                // Recorded but not read anywhere in this controller.
                commandSetEnabled = value;
            }

            /// <summary>
            /// Обновляет внешний вид пользовательского интерфейса, если значение <see cref="ICommandSet.Visible"/> равно true.
            /// </summary>
            public void Refresh(){

                // Both a missing manager and a hidden command set go through Destroy, which does
                // nothing when no merge is in place.
                if (item == null || !commandSetVisible) {
                    Destroy();
                    return;
                }

                // Already merged: the merge steps below must not run twice.
                if (merged) {
                    return;
                }

                // Clears the shortcut on the underlying tool of each tool now merged into the
                // shell, that is, the tools of the child manager merged before this one. That
                // manager gets its shortcuts back from its own saved map the next time its
                // controller merges it.
                foreach (ToolBase tool in ribbon.ToolbarsManager.MergedTools) {
                    if (tool.UnderlyingTool != null) {
                        tool.UnderlyingTool.SharedProps.ResetShortcut();
                    }
                }

                // The child manager's MdiMergeable is switched off before it becomes the active
                // child manager.
                if (item.MdiMergeable) {
                    item.MdiMergeable = false;
                }
                // The order matters: shortcuts are saved before the merge and restored after it,
                // so the child's own values are on its tools once merged.
                SaveRibbonShortcuts();

                // The child's selected tab is read before merging so that the matching merged
                // shell tab, found through UnderlyingTab, can be selected afterwards. With no
                // child selection, the shell's first tab is selected.
                RibbonTab selectedTab = item.Ribbon.SelectedTab;

                ribbon.ToolbarsManager.ActiveMdiChildManager = item;

                RestoreRibbonShortcuts();

                if (selectedTab != null) {
                    foreach (RibbonTab tab in ribbon.Tabs) {
                        if (tab.UnderlyingTab != null && tab.UnderlyingTab.Equals(selectedTab)) {
                            ribbon.SelectedTab = tab;
                            break;
                        }
                    }
                } else if (ribbon.Tabs.Count > 0) {
                    ribbon.SelectedTab = ribbon.Tabs[0];
                }
                // Set only at the end, so if a step above throws, merged stays false and the next
                // Refresh tries the merge again.
                merged = true;
            }

            /// <summary>
            /// Удаляет внешний вид пользовательского интерфейса из текущего мастера.
            /// </summary>
            public void Destroy() {

                // Without a merge there is nothing to undo, so Destroy can be called freely.
                if (!merged) {
                    return;
                }

                merged = false;

                // Clears the shell's active child manager whichever manager is set at that moment,
                // then selects the first shell tab if any remain.
                ribbon.ToolbarsManager.ActiveMdiChildManager = null;
                if(ribbon.Tabs.Count > 0){
                    ribbon.SelectedTab = ribbon.Tabs[0];
                }
            }

            #endregion
        }

        // Owns one ribbon tool definition in the root tool collection for a UcRibbonToolContext,
        // plus the instances its publishers place into named containers. If the context names a
        // command, all tool events are forwarded to a command caller.
        private class ButtonController : IVisualizationElementController {
            private IUcResourceManagersService resourceManagerService;
            private ICommandCallerConstructor callerConstructor;
            
            /// <summary>
            /// The same dictionary objects as the view's, taken by reference, so containers known
            /// to the view are visible to every controller.
            /// </summary>
            private Dictionary<string, UcRibbonToolsContainer> toolsContainerDictionary;
            private Dictionary<string, Infragistics.Win.Appearance> appearanceDictionary;

            #region var
            private Ribbon ribbon;
            private ToolBase tool;
            private bool commandSetVisible;
            private bool commandSetEnabled;
            private UcRibbonToolContext context;
            private CommandNodeCaller caller;
            
            /// <summary>
            /// One entry per publisher seen, with the tool instance created for it; entries are
            /// added in UpdatePublishersState and dropped in the two Remove methods.
            /// </summary>
            private List<PrivatePublisherInfo> allPublishers;

            #endregion

            #region Private types
            
            /// <summary>
            /// Pairs a publisher with the tool instance created for it; Id comes from the
            /// publisher's InstanceInfo and is what duplicate checks compare.
            /// </summary>
            private class PrivatePublisherInfo
            {
                public PrivatePublisherInfo(UcRibbonToolPublisher publisher) {
                    Publisher = publisher;
                }
                              
                #region Properties

                public string Id{
                    get { return Publisher.InstanceInfo.Id; }
                }
                
                public UcRibbonToolPublisher Publisher{
                    get; 
                    set;
                }

                public ToolBase Tool {
                    get; 
                    set;
                }
                #endregion
            }
            #endregion


            /// <summary>
            /// The resource manager service is fetched through view.presenter, so the Presenter
            /// setter must have run before any tool context is visualized. The flags are set before
            /// Refresh, which reads them through Visible and Enabled.
            /// </summary>
            public ButtonController(ICommandCallerConstructor callerConstructor, ShellLayoutView view, UcRibbonToolContext context) {
                resourceManagerService = view.presenter.WorkItem.Services.Get<IUcResourceManagersService>(true);
                ribbon = view.toolbarWorkspace.Ribbon;
                toolsContainerDictionary = view.toolsContainerDictionary;
                appearanceDictionary = view.appearanceDictionary;

                this.context = context;
                commandSetVisible = false;
                commandSetEnabled = true;
                this.callerConstructor = callerConstructor;
                
                allPublishers = new List<PrivatePublisherInfo>();
                
                Refresh();
            }
            
            #region Private methods
            /// <summary>
            /// Drops every entry whose publisher is marked WaitToDelete, first taking its tool
            /// instance out of whatever collection holds it. Entries without an instance are
            /// dropped as well.
            /// </summary>
            private void RemoveDeletedPublishers() {
                allPublishers.RemoveAll(
                    item => {
                        if( item.Publisher.WaitToDelete ){
                            if( item.Tool != null ){
                                if(item.Tool.ParentCollection != null){
                                    item.Tool.ParentCollection.Remove(item.Tool);
                                }
                                item.Tool = null;
                            }
                            return true;
                        } 
                        return false;
                    }
                );
            }            

            /// <summary>
            /// Same as RemoveDeletedPublishers but for every entry regardless of its delete mark;
            /// used only by Destroy.
            /// </summary>
            private void RemoveAllPublishers() {
                allPublishers.RemoveAll(
                    item => {
                        if (item.Tool != null) {
                            if (item.Tool.ParentCollection != null) {
                                item.Tool.ParentCollection.Remove(item.Tool);
                            }
                            item.Tool = null;
                        }
                        return true;
                    }
                );
            }

            /// <summary>
            /// First pass: each publisher that is neither registered nor waiting for deletion, and
            /// whose Id is not tracked yet, gets an entry. It receives a tool instance and is
            /// marked registered only if its ToolsContainerName is in toolsContainerDictionary;
            /// otherwise the entry is kept without an instance.
            /// </summary>
            private void UpdatePublishersState() {
                PrivatePublisherInfo newPublisherInfo;
                UcRibbonToolsContainer toolContainer;
                foreach (UcRibbonToolPublisher item in context.GetAllPublishers()) {
                    if( !item.IsRegistered && !item.WaitToDelete){
                        if (!allPublishers.Exists(cp => cp.Id == item.InstanceInfo.Id)){
                            newPublisherInfo = new PrivatePublisherInfo(item);
                            if(toolsContainerDictionary.TryGetValue(item.ToolsContainerName, out toolContainer)){
                                newPublisherInfo.Tool = CreateTool(toolContainer.ToolsCollection, item.InstanceInfo);
                                UpdateToolProperties(newPublisherInfo.Tool, item.InstanceInfo);
                                item.SetIsRegistered();
                            }        
                            allPublishers.Add(newPublisherInfo); 
                        }
                    }
                }
                // Second pass: any tracked publisher still unregistered is retried, so an entry
                // whose container was not found earlier gets its instance once that name resolves.
                // Publishers registered in the first pass are skipped here.
                allPublishers.ForEach(
                    item => {
                        UcRibbonToolsContainer itemContainer;
                        if(!item.Publisher.IsRegistered && toolsContainerDictionary.TryGetValue(item.Publisher.ToolsContainerName, out itemContainer)){
                            item.Tool = CreateTool(itemContainer.ToolsCollection, item.Publisher.InstanceInfo);
                            UpdateToolProperties(item.Tool, item.Publisher.InstanceInfo);
                            item.Publisher.SetIsRegistered();
                        }
                    }
                 );
            }
			
            #endregion
            public ToolBase Tool{
                get{
                    return tool;
                }
            }
            /// <summary>
            /// The tool is visible only when the command set and the context are both visible; once
            /// a caller exists, the command node's Visible must also be true. For example, a
            /// visible set and context with no command give true.
            /// </summary>
            private bool Visible {
                get {
                    if (commandSetVisible && context.Visible) {
                        if (caller == null) {
                            return true;
                        }
                        return caller.CommandNode.Visible;
                    }
                    return false;
                }
            }
            /// <summary>
            /// Same rule as Visible, applied to the Enabled flags and the command node's Enabled.
            /// </summary>
            private bool Enabled{
                get{
                    if (commandSetEnabled && context.Enabled) {
                        if (caller == null) {
                            return true;
                        }
                        return caller.CommandNode.Enabled;
                    }
                    return false;
                }
            }

            #region IVisualizationElementController Members

            /// <summary>
            /// Key of the root tool; valid after Refresh and until Destroy sets the tool to null.
            /// </summary>
            public string Name {
                get { return tool.Key; }
            }
            
            public void Refresh() {
                RefreshInternal();
            }
            
            /// <summary>
            /// Handlers are removed under the same condition used to add them (a caller exists),
            /// then publisher instances are removed, hosted controls are disposed, and finally the
            /// root tool is removed and disposed.
            /// </summary>
            public void Destroy() {

                if (caller != null) {
                    tool.ToolClick -= new ToolClickEventHandler(tool_ToolClick);
                    tool.ToolDoubleClick -= new ToolEventHandler(tool_ToolDoubleClick);
                    tool.ToolValueChanged -= new ToolEventHandler(tool_ToolValueChanged);
                    tool.BeforeToolDropdown -= new BeforeToolDropdownEventHandler(tool_BeforeToolDropdown);
                    tool.BeforeToolEnterEditMode -= new BeforeToolEnterEditModeEventHandler(tool_BeforeToolEnterEditMode);
                    tool.BeforeToolExitEditMode -= new BeforeToolExitEditModeEventHandler(tool_BeforeToolExitEditMode);
                    tool.AfterToolDropdown -= new ToolDropdownEventHandler(tool_AfterToolDropdown);
                    tool.AfterToolEnterEditMode -= new AfterToolEnterEditModeEventHandler(tool_AfterToolEnterEditMode);
                    tool.AfterToolExitEditMode -= new AfterToolExitEditModeEventHandler(tool_AfterToolExitEditMode);
                    caller = null;
                }
                RemoveAllPublishers();

                // The hosted control is disposed and cleared on the context so a later Refresh
                // cannot attach the disposed control again.
                if (context is UcRibbonControlContainerToolContext && ((UcRibbonControlContainerToolContext)context).Control != null) {
                    ((UcRibbonControlContainerToolContext)context).Control.Dispose();
                    ((UcRibbonControlContainerToolContext)context).Control = null;
                    
                }
                if (context is UcRibbonPopupControlContainerToolContext && ((UcRibbonPopupControlContainerToolContext)context).Control != null) {
                    ((UcRibbonPopupControlContainerToolContext)context).Control.Dispose();
                    ((UcRibbonPopupControlContainerToolContext)context).Control = null;
                    
                }
                
                ribbon.ToolbarsManager.Tools.Remove(tool);
                tool.Dispose();
                tool = null;
            }

            /// <summary>
            /// Вызывается при изменении состояния набора команд, доступного для текущего элемента пользовательского интерфейса.
            /// </summary>
            /// <param name="value">Новое значение <see cref="ICommandSet.Visible"/>.</param>
            public void OnChangeCommandSetVisible(bool value) {
                // The flag is kept even with no tool, and the tool gets the combined Visible value
                // rather than the raw argument.
                commandSetVisible = value;
                if (tool == null) {
                    return;
                }
                tool.SharedProps.Visible = Visible;
            }
            
            /// <summary>
            /// Вызывается при изменении состояния набора команд, доступного для текущего элемента пользовательского интерфейса.
            /// </summary>
            /// <param name="value">Новое значение <see cref="ICommandSet.Enabled"/>.</param>
            public void OnChangeCommandSetEnabled(bool value) {
                commandSetEnabled = value;
                if (tool == null) {
                    return;
                }
                tool.SharedProps.Enabled = Enabled;
            }
            
            #endregion

            // Allow visualization elements to aquire info data and pass it into command caller as context.
            private static void AcquireBounds(object sender, DataContextHelper helper) {
                // Adds the tool's Bounds to the call context under "Bounds";
                // UcShowWindowsListWindowCommandHandler reads that key to place its popup.
                ToolBase tool = sender as ToolBase;
                if( tool != null){
                    helper.Acquire<Rectangle>("Bounds", true).ContextItemValue = tool.Bounds;
                }
            }
            
            /// <summary>
            /// Each handler builds a fresh data context holding the event args under "EventArgs"
            /// and the tool bounds, then runs the caller with an event name naming the Infragistics
            /// event.
            /// </summary>
            private void tool_ToolClick(object sender, ToolClickEventArgs e) {
                DataContextHelper helper = new DataContextHelper(new DataContext());
                helper.Acquire<EventArgs>("EventArgs", true).ContextItemValue = e;
                AcquireBounds(sender, helper);
                // For a check button the tool's new Checked state is copied back into the context
                // before the command runs. The cast assumes a StateButtonTool only occurs with a
                // UcRibbonCheckButtonToolContext, as RefreshInternal creates it.
                StateButtonTool stateTool = tool as StateButtonTool;
                if (stateTool != null && context != null) {
                    ((UcRibbonCheckButtonToolContext)context).Checked = stateTool.Checked;
                }
                if (caller != null) {
                    caller.ExecuteCommand(sender, "UcRibbonToolEvent: CommonComponents.UnifiedClient.ToolClick", helper.InternalContext);
                }
            }

            /// <summary>
            /// Same context shape as the click handler, without the checked-state copy.
            /// </summary>
            private void tool_ToolDoubleClick(object sender, ToolEventArgs e) {
                DataContextHelper helper = new DataContextHelper(new DataContext());
                helper.Acquire<EventArgs>("EventArgs", true).ContextItemValue = e;
                AcquireBounds(sender, helper);
                if (caller != null) {
                    caller.ExecuteCommand(sender, "UcRibbonToolEvent: CommonComponents.UnifiedClient.ToolDoubleClick", helper.InternalContext);
                }
            }

            private void tool_ToolValueChanged(object sender, ToolEventArgs e) {
                DataContextHelper helper = new DataContextHelper(new DataContext());
                helper.Acquire<EventArgs>("EventArgs", true).ContextItemValue = e;
                AcquireBounds(sender, helper);
                if (caller != null) {
                    caller.ExecuteCommand(sender, "UcRibbonToolEvent: CommonComponents.UnifiedClient.ToolValueChanged", helper.InternalContext);
                }
            }

            /// <summary>
            /// The before-dropdown and edit-mode handlers pass their own event args object under
            /// "EventArgs", so a command can read it from the call context.
            /// </summary>
            private void tool_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e) {
                DataContextHelper helper = new DataContextHelper(new DataContext());
                helper.Acquire<EventArgs>("EventArgs", true).ContextItemValue = e;
                AcquireBounds(sender, helper);
                if (caller != null) {
                    caller.ExecuteCommand(sender, "UcRibbonToolEvent: CommonComponents.UnifiedClient.BeforeToolDropdown", helper.InternalContext);
                }
            }

            private void tool_BeforeToolExitEditMode(object sender, BeforeToolExitEditModeEventArgs e) {
                DataContextHelper helper = new DataContextHelper(new DataContext());
                helper.Acquire<EventArgs>("EventArgs", true).ContextItemValue = e;
                AcquireBounds(sender, helper);
                if (caller != null) {
                    caller.ExecuteCommand(sender, "UcRibbonToolEvent: CommonComponents.UnifiedClient.BeforeToolExitEditMode", helper.InternalContext);
                }
            }

            private void tool_BeforeToolEnterEditMode(object sender, BeforeToolEnterEditModeEventArgs e) {
                DataContextHelper helper = new DataContextHelper(new DataContext());
                helper.Acquire<EventArgs>("EventArgs", true).ContextItemValue = e;
                AcquireBounds(sender, helper);
                if (caller != null) {
                    caller.ExecuteCommand(sender, "UcRibbonToolEvent: CommonComponents.UnifiedClient.BeforeToolEnterEditMode", helper.InternalContext);
                }
            }

            private void tool_AfterToolExitEditMode(object sender, AfterToolExitEditModeEventArgs e) {
                DataContextHelper helper = new DataContextHelper(new DataContext());
                helper.Acquire<EventArgs>("EventArgs", true).ContextItemValue = e;
                AcquireBounds(sender, helper);
                if (caller != null) {
                    caller.ExecuteCommand(sender, "UcRibbonToolEvent: CommonComponents.UnifiedClient.AfterToolExitEditMode", helper.InternalContext);
                }
            }

            private void tool_AfterToolEnterEditMode(object sender, AfterToolEnterEditModeEventArgs e) {
                DataContextHelper helper = new DataContextHelper(new DataContext());
                helper.Acquire<EventArgs>("EventArgs", true).ContextItemValue = e;
                AcquireBounds(sender, helper);
                if (caller != null) {
                    caller.ExecuteCommand(sender, "UcRibbonToolEvent: CommonComponents.UnifiedClient.AfterToolEnterEditMode", helper.InternalContext);
                }
            }

            private void tool_AfterToolDropdown(object sender, ToolDropdownEventArgs e) {
                DataContextHelper helper = new DataContextHelper(new DataContext());
                helper.Acquire<EventArgs>("EventArgs", true).ContextItemValue = e;
                AcquireBounds(sender, helper);
                if (caller != null) {
                    caller.ExecuteCommand(sender, "UcRibbonToolEvent: CommonComponents.UnifiedClient.AfterToolDropdown", helper.InternalContext);
                }
            }

            #region Создание и обновление инструментов
            
            /// <summary>
            /// Finds or creates the root tool, copies shared settings, syncs publisher instances,
            /// applies type-specific settings, images and frame, and wires the command caller the
            /// first time one can be created.
            /// </summary>
            private void RefreshInternal() {

                // A tool already in the root collection under this key is reused. Otherwise one is
                // built from the context type; the checks are separate ifs, so when a context
                // matches several of them the last matching check decides the tool type.
                if (ribbon.ToolbarsManager.Tools.Exists(context.ItemName)) {
                    tool = ribbon.ToolbarsManager.Tools[context.ItemName];
                } else {
                    if (context is UcRibbonLabelToolContext) {
                        tool = new LabelTool(context.ItemName);
                    }
                    if (context is UcRibbonButtonToolContext) {
                        tool = new ButtonTool(context.ItemName);
                    }
                    if (context is UcRibbonCheckButtonToolContext) {
                        tool = new StateButtonTool(context.ItemName);
                    }
                    if (context is UcRibbonPopupToolContext) {
                        tool = new PopupMenuTool(context.ItemName);
                    }
                    if (context is UcRibbonPopupControlContainerToolContext) {
                        tool = new PopupControlContainerTool(context.ItemName);
                    }
                    if (context is UcRibbonControlContainerToolContext) {
                        tool = new ControlContainerTool(context.ItemName);
                    }
                    ribbon.ToolbarsManager.Tools.Add(tool);
                }
                
                // These go into SharedProps, so every instance of this tool, in groups, popups or
                // publisher containers, shows the same values.
                tool.SharedProps.Shortcut = context.Shortcut;
                tool.SharedProps.KeyTip = context.KeyTip;
                tool.SharedProps.Caption = context.Text;
                tool.SharedProps.MergeOrder = context.Order;
                tool.SharedProps.ToolTipText = context.ToolTipText;
                tool.SharedProps.Enabled = Enabled;
                tool.SharedProps.Visible = Visible;
                
                // Deleted publishers are removed before new ones are registered in the call below.
                RemoveDeletedPublishers();
                
                // Проверка подписки на доступные комманды и создание элементов.
                UpdatePublishersState();

                // A control object takes precedence over a control name; when neither is set the
                // tool keeps what it had. This cast, like those below, requires that a tool
                // already held under this key be of the matching type.
                if (context is UcRibbonPopupControlContainerToolContext) {
                    UcRibbonPopupControlContainerToolContext controlContext = (UcRibbonPopupControlContainerToolContext)context;
                    PopupControlContainerTool controlTool = (PopupControlContainerTool)tool;
                    if (controlContext.Control != null) {
                        controlTool.ControlName = null;
                        controlTool.Control = controlContext.Control;
                    } else if (!String.IsNullOrEmpty(controlContext.ControlName)) {
                        controlTool.Control = null;
                        controlTool.ControlName = controlContext.ControlName;
                    }
                    controlTool.DropDownArrowStyle = (DropDownArrowStyle)controlContext.DropDownArrowStyle;
                }
                
                // Pushes the context's Checked state onto the tool; tool_ToolClick copies the
                // other way after a click.
                if (context is UcRibbonCheckButtonToolContext) {
                    ((StateButtonTool)tool).Checked = ((UcRibbonCheckButtonToolContext)context).Checked;
                }
                
                if (context is UcRibbonControlContainerToolContext) {
                    UcRibbonControlContainerToolContext controlContext = (UcRibbonControlContainerToolContext)context;
                    ControlContainerTool controlTool = (ControlContainerTool)tool;
                    if (controlContext.Control != null) {
                        controlTool.ControlName = null;
                        controlTool.Control = controlContext.Control;
                    } else if (!String.IsNullOrEmpty(controlContext.ControlName)) {
                        controlTool.Control = null;
                        controlTool.ControlName = controlContext.ControlName;
                    }
                }

                // Popup sub-items are rebuilt from the context's ToolList on every refresh, and
                // only keys that already exist in the root collection are added.
                if (context is UcRibbonPopupToolContext) {
                    UcRibbonPopupToolContext popupContext = (UcRibbonPopupToolContext)context;
                    RootToolsCollection toolList = ribbon.ToolbarsManager.Tools;
                    PopupMenuTool popupTool = (PopupMenuTool)tool;
                    popupTool.DropDownArrowStyle = (DropDownArrowStyle)popupContext.DropDownArrowStyle;
                    //Убираем все старые инструменты.
                    popupTool.Tools.Clear();
                    ToolBase subTool;
                    foreach (UcRibbonToolInstanceSettings item in popupContext.ToolList) {
                        if (toolList.Exists(item.Key)) {
                            subTool = CreateTool(popupTool.Tools, item);
                            // The popup instances are recreated on every refresh, so their
                            // settings are applied each time regardless of the changed mark.
                            UpdateToolProperties(subTool, item, true);
                        }
                    }
                }
                
                // A named appearance is used only if it is present in appearanceDictionary;
                // otherwise the current appearance stays.
                Infragistics.Win.Appearance appearance;
                if (!String.IsNullOrEmpty(context.LargeAppearanceName) &&
                        appearanceDictionary.TryGetValue(context.LargeAppearanceName, out appearance)) {
                    tool.SharedProps.AppearancesLarge.Appearance = appearance;
                }
                if (!String.IsNullOrEmpty(context.SmallAppearanceName) &&
                        appearanceDictionary.TryGetValue(context.SmallAppearanceName, out appearance)) {
                    tool.SharedProps.AppearancesSmall.Appearance = appearance;
                }
                
                // With no ResourceManagerName the shared infrastructure resources are used.
                // LargeImageName and SmallImageName fall back to ImageName only when they are
                // null. An empty string does not fall back: it clears that image.
                System.Resources.ResourceManager resourceManager;
                if (resourceManagerService.TryGet(context.ResourceManagerName ?? "RecourceManager: CommonComponents.Uc.Infrastructure.Resources", out resourceManager)) {
                    String largeImageName = context.LargeImageName ?? context.ImageName;
                    String smallImageName = context.SmallImageName ?? context.ImageName;
                    if (!String.IsNullOrEmpty(largeImageName)) {
                        tool.SharedProps.AppearancesLarge.Appearance.Image = resourceManager.GetObject(largeImageName);
                    } else{ 
                        tool.SharedProps.AppearancesLarge.Appearance.Image = null;
                    }
                    if (!String.IsNullOrEmpty(smallImageName)) {
                        tool.SharedProps.AppearancesSmall.Appearance.Image = resourceManager.GetObject(smallImageName);
                    } else {
                        tool.SharedProps.AppearancesSmall.Appearance.Image = null;
                    }
                }

                // With NoImage the frame backgrounds are cleared. Separate background images are
                // then loaded, but only when a resource manager was found above.
                if (context.ToolFrame == UcRibbonToolFrame.NoImage) {
                    tool.SharedProps.AppearancesLarge.Appearance.ImageBackground = null;
                    tool.SharedProps.AppearancesSmall.Appearance.ImageBackground = null;
                    if (resourceManager != null) {
                        if (!String.IsNullOrEmpty(context.LargeBackgroundImageName)) {
                            tool.SharedProps.AppearancesLarge.Appearance.ImageBackground = resourceManager.GetObject(context.LargeBackgroundImageName) as Image;
                        }
                        if (!String.IsNullOrEmpty(context.SmallBackgroundImageName)) {
                            tool.SharedProps.AppearancesSmall.Appearance.ImageBackground = resourceManager.GetObject(context.SmallBackgroundImageName) as Image;
                        }
                    }
                } else if (context.ToolFrame != UcRibbonToolFrame.NoImage) {
                    // The frame image always comes from the shared infrastructure resources,
                    // whatever ResourceManagerName says. An unlisted frame value gets the blue
                    // frame, the same as NormalBlue.
                    resourceManagerService.TryGet("RecourceManager: CommonComponents.Uc.Infrastructure.Resources", out resourceManager);
                    String imageName = "";
                    switch (context.ToolFrame) {
                        case UcRibbonToolFrame.NormalBlue:
                            imageName = "FrameBlue48G";
                            break;
                        case UcRibbonToolFrame.NormalDarkBlue:
                            imageName = "FrameDarkBlue48G";
                            break;
                        case UcRibbonToolFrame.NormalGreen:
                            imageName = "FrameGreen48G";
                            break;
                        case UcRibbonToolFrame.NormalRed:
                            imageName = "FrameRed48G";
                            break;
                        case UcRibbonToolFrame.NormalYellow:
                            imageName = "FrameYellow48G";
                            break;
                        default:
                            imageName = "FrameBlue48G";
                            break;
                    }
                    Image frameImage = resourceManager.GetObject(imageName) as Image;
                    tool.SharedProps.AppearancesLarge.Appearance.ImageBackground = frameImage;
                    tool.SharedProps.AppearancesSmall.Appearance.ImageBackground = frameImage;
                }
                
                // The caller is created at most once: after success, later refreshes skip this
                // block, so handlers are never attached twice. A tool without a command name, or
                // whose caller cannot be created, gets no handlers.
                if (caller == null && !String.IsNullOrEmpty(context.CommandName) && callerConstructor.TryCreateCaller(context.CommandName, out caller)) {
                    tool.ToolClick += new ToolClickEventHandler(tool_ToolClick);
                    tool.ToolDoubleClick += new ToolEventHandler(tool_ToolDoubleClick);
                    tool.ToolValueChanged += new ToolEventHandler(tool_ToolValueChanged);
                    tool.BeforeToolDropdown += new BeforeToolDropdownEventHandler(tool_BeforeToolDropdown);
                    tool.BeforeToolEnterEditMode += new BeforeToolEnterEditModeEventHandler(tool_BeforeToolEnterEditMode);
                    tool.BeforeToolExitEditMode += new BeforeToolExitEditModeEventHandler(tool_BeforeToolExitEditMode);
                    tool.AfterToolDropdown += new ToolDropdownEventHandler(tool_AfterToolDropdown);
                    tool.AfterToolEnterEditMode += new AfterToolEnterEditModeEventHandler(tool_AfterToolEnterEditMode);
                    tool.AfterToolExitEditMode += new AfterToolExitEditModeEventHandler(tool_AfterToolExitEditMode);
                }
            }
            

            /// <summary>
            /// Adds an instance of the tool with the given key to the target collection. MergeOrder
            /// is taken from the settings only when it is still 0 and Order is positive; for
            /// example 0 with Order 5 gives 5, while 3 with Order 5 stays 3.
            /// </summary>
            private ToolBase CreateTool(ToolsCollection toolsCollection, UcRibbonToolInstanceSettings item) {
                if (toolsCollection == null) {
                    throw new ArgumentNullException("toolsCollection");
                }
                if (item == null) {
                    throw new ArgumentNullException("item");
                }

                ToolBase newTool = toolsCollection.AddTool(item.Key);
                
                if(newTool.SharedProps.MergeOrder == 0 && item.Order > 0){
                    newTool.SharedProps.MergeOrder = item.Order;
                }
                                
                return newTool;
            }

            /// <summary>
            /// Settings are applied while the item is marked changed, or always when asked, and the mark is reset
            /// afterwards. Null Caption or ButtonGroup keep the current values.
            /// </summary>
            private void UpdateToolProperties(ToolBase tool, UcRibbonToolInstanceSettings item, bool always = false) {
                // Publisher instances pass no flag, so they are updated only while their settings
                // are marked changed; popup sub-items pass true.
                if (tool.InstanceProps != null && (always || item.IsChanged)) {
                    if (item.Caption != null) {
                        tool.InstanceProps.Caption = item.Caption;
                    }
                    if (item.ButtonGroup != null) {
                        tool.InstanceProps.ButtonGroup = item.ButtonGroup;
                    }
                    tool.InstanceProps.KeyTip = item.KeyTip;
                    tool.InstanceProps.IsFirstInGroup = item.IsFirstInGroup;
                    tool.InstanceProps.DisplayStyle = (ToolDisplayStyle)item.DisplayStyle;
                    tool.InstanceProps.MinimumSizeOnRibbon = (RibbonToolSize)item.MinimumSize;
                    tool.InstanceProps.PreferredSizeOnRibbon = (RibbonToolSize)item.PreferredSize;
                    tool.InstanceProps.RecentlyUsed = item.RecentlyUsed;
                    item.ResetChanged();
                }
            }
            #endregion

        }

        // Visual-state provider built through its injection constructor and given the view
        // afterwards by Initialize. Each Refresh syncs the active ribbon tab with the active
        // context and then, unless only the active feature changed, updates the status bar,
        // progress bar, titles, ribbon minimize state and application menu image.
        [Extension.CabWeakReferenceProvider()]
        private class StatusUpdateProvider : IUcVisualStateUpdateProvider{
        
            private IUcVisualStateInternalService usVsiService;
            private IUcResourceManagersService resourceManagerService;
            
            private ShellLayoutView view;
            
            /// <summary>
            /// Name of the application menu image last applied, so the image is reloaded only when
            /// the name changes.
            /// </summary>
            private string lastImage;
            [InjectionConstructor()]
            public StatusUpdateProvider(IUcVisualStateInternalService usVsiService, IUcResourceManagersService resourceManagerService){
                this.resourceManagerService = resourceManagerService;
                this.usVsiService = usVsiService;
            }

            internal void SetView(ShellLayoutView view) {
                this.view = view;
            }

            #region IUcVisualStateUpdateProvider Members

            /// <summary>
            /// The active context is taken as the first of the sorted contexts; Refresh rejects a
            /// null one with InvalidOperationException.
            /// </summary>
            private PresentationContext ActiveContext{
                get{
                    return usVsiService.GetSortedContexts()[0];
                }
            }

            public int Priority {
                get { return 0; }
            }


            /// <summary>
            /// After navigation, or when only the active feature changed, the tab key is read from
            /// the ribbon. When navigating, or when the context waits for a tab change and a
            /// context was added or removed, that key is selected on the ribbon and the tab
            /// actually selected is read back. For example, if the stored key matches no tab, the
            /// selection stays as it is and the current tab's key is applied to the context.
            /// </summary>
            public void Refresh(UcVisualStateRefreshInfo info) {
                PresentationContext activeContext = ActiveContext;
                if( activeContext == null ){
                    throw new InvalidOperationException("The Active Context must be not null.");
                }
                string activeMenuTab = activeContext.ActiveMenuTab;
                
                //Во всех случаях, когда нам нужно заставить отобразить реальное состояние (например при запуске приложения)
                // мы пробуем прочитать Ribbon.SelectedTab.Key
                if( info.Stage == VisualStateUpdateStageEvent.Navigated || info.Reason == VisualStateUpdateEvent.UpdateActiveFeature ){
                    activeMenuTab = view.GetActiveMenuTab();
                }
                //Если произошло переключение между активными фичами - в зависимости от контекста устанавливаем Tab.
                if( info.Stage == VisualStateUpdateStageEvent.Navigating ||
                    activeContext.AwaitChangeActiveMenuTab && ( info.Reason == VisualStateUpdateEvent.AddNewContext || info.Reason == VisualStateUpdateEvent.RemoveContext  ) ){
                    activeMenuTab = view.SetActiveMenuTab(activeMenuTab);
                }
                
                activeContext.ApplyActiveMenuTab(activeMenuTab);
                
                // An active-feature update only syncs the tab; status, titles and images are left
                // as they are.
                if (info.Reason == VisualStateUpdateEvent.UpdateActiveFeature) {
                    return;
                }

                // One title string is used for both the parent form caption and the ribbon
                // caption, so ParentForm must be set.
                string titleString = MakeTitleString(info);

                view.SetStatusLabel(activeContext.StatusBarInfo ?? String.Empty);
                view.SetProgressInfo(activeContext.ProgressBarInfoState ?? ProgressBarInfoState.NewState());
                view.ParentForm.Text = titleString;
                view.toolbarWorkspace.Ribbon.Caption = titleString;

                // A modal window context minimizes the ribbon; any other context restores it, but
                // only if that minimize expanded the ribbon before.
                if (info.ActiveContext != null && ModalWindowPresentationContextHelper.IsModalWindowPresentationContext(info.ActiveContext)) {
                    view.MinimizeRibbonMenuBeforeModalWindowShow();
                } else{
                    view.RestoreOriginalMimimizeRibbonMenuValue();
                }
                // lastImage is updated before the resource lookup, so a failed lookup is not
                // retried until the image name changes again.
                if (usVsiService.UnifiedClientPresentationContext.ApplicationMenuButtonImageName != lastImage) {
                    lastImage = usVsiService.UnifiedClientPresentationContext.ApplicationMenuButtonImageName;
                    System.Resources.ResourceManager resourceManager;
                    if (resourceManagerService.TryGet(((PresentationContext)usVsiService.UnifiedClientPresentationContext).ResourceManagerName ?? "RecourceManager: CommonComponents.Uc.Infrastructure.Resources", out resourceManager)) {
                        view.toolbarWorkspace.Ribbon.ApplicationMenuButtonImage = resourceManager.GetObject(lastImage) as Image;
                    }
                }
            }
            
            /// <summary>
            /// The title is ApplicationName, a space, then each fragment in order. A fragment's
            /// Context picks which data context its value is read from, an empty Context writes
            /// Format as literal text, and any other Context writes nothing. For example, "App", a
            /// literal fragment "- " and a Window fragment whose item value is "Doc1" give "App -
            /// Doc1".
            /// </summary>
            private string MakeTitleString(UcVisualStateRefreshInfo info){
                System.IO.StringWriter titleBuffer = new System.IO.StringWriter();
                
                titleBuffer.Write(info.UnifiedClientContext.UcFeatureContext.WindowTitleInfo.ApplicationName);
                titleBuffer.Write(' ');

                foreach (ApplicationWindowTitleFragment item in info.UnifiedClientContext.UcFeatureContext.WindowTitleInfo.Fragments) {
                    switch (item.Context) {
                        case "UnifiedClient":
                            WriteItem(titleBuffer, item, info.UnifiedClientContext);
                            break;

                        case "Subsystem":
                            WriteItem(titleBuffer, item, info.SubsystemContext);
                            break;

                        case "Window":
                            WriteItem(titleBuffer, item, info.ActiveContext);
                            break;

                        case "":
                            titleBuffer.Write(item.Format);
                            break;
                    }
                }

                return titleBuffer.GetStringBuilder().ToString();
            }

            /// <summary>
            /// A null context writes nothing, and an empty Item writes Format as literal text.
            /// Otherwise the item's value is formatted with Format, or with "{0}" when Format is
            /// null; a missing or null value writes nothing.
            /// </summary>
            private void WriteItem(System.IO.StringWriter sw, ApplicationWindowTitleFragment item, IDataContext context){
                if (context == null) {
                    return;
                }
                if (String.IsNullOrEmpty(item.Item)) {
                    sw.Write(item.Format);
                    return;
                }

                DataContextHelper helper = new DataContextHelper(context);
                
                object val;
                if (helper.TryGetItemValue(item.Item, false, out val) && val != null) {
                    sw.Write(item.Format ?? "{0}", val);
                }
            }
            #endregion
        }
        #endregion
        #endregion
                
        #region Private constants fields
        // Key of the options data context; the names below are keys of its individual options.
        private const string OptionsShellLayoutViewName = "OptionsShellLayoutView";
        private const string OptionUseLastSaveStateName = "OptionUseLastSaveState";
        private const string OptionTaskPaneWidthName = "OptionTaskPaneWidth";
        private const string OptionTaskPaneExpandedName = "OptionTaskPaneExpanded";
        private const string OptionRibbonMinimizedName = "OptionRibbonMinimized";
        private const string OptionShowStatusBarName = "OptionShowStatusBar";
        private const string OptionNavigationMaxGroupHeadersName = "OptionNavigationMaxGroupHeaders";
        #endregion


        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraStatusBar;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusPanel statusLabel;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusPanel progressLabel;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusPanel progressBar;
        private System.Windows.Forms.ProgressBar progressBarInfo;

        // True only while a modal window has minimized a ribbon that was expanded, so restoring
        // never expands a ribbon the user had minimized.
        private bool isNeedRestoreMimizeRibbonMenuValue;
        
        // Header count and width saved when the pane starts collapsing, used on expand when
        // saved-state options are off.
        private int navigationMaxGroupHeaders;
        
        private int taskpaneWorkspaceWidth;

        private StatusUpdateProvider updateProvider;
        private RibbonCommandNodeVisualizationProvider ribonProvider;
        private ShellLayoutViewPresenter presenter;
        private CommonComponents.Uc.Infrastructure.Interface.Contexts.OptionsDataContextBase options;

        // Container names used by tool publishers, mapped to ribbon tool collections; the
        // constructor fills it and each ButtonController shares it by reference.
        private Dictionary<string, UcRibbonToolsContainer> toolsContainerDictionary = new Dictionary<string, UcRibbonToolsContainer>();
        private Dictionary<string, UcRibbonGroupsContainer> groupsContainerDictionary = new Dictionary<string, UcRibbonGroupsContainer>();
        // Looked up by name in ButtonController.RefreshInternal for large and small tool
        // appearances.
        private Dictionary<string, Infragistics.Win.Appearance> appearanceDictionary = new Dictionary<string, Infragistics.Win.Appearance>();

        
        public ShellLayoutView() {
            // InitializeComponent must run first because the entries below wrap collections of
            // toolbarWorkspace.Ribbon, which it creates.
            InitializeComponent();

            toolsContainerDictionary.Add("UcRibbonToolsContainer: CommonComponents.UnifiedClient.ApplicationMenuFooter", new UcRibbonToolsContainer(toolbarWorkspace.Ribbon.ApplicationMenu.FooterToolbar.Tools));
            toolsContainerDictionary.Add("UcRibbonToolsContainer: CommonComponents.UnifiedClient.ApplicationMenuLeft", new UcRibbonToolsContainer(toolbarWorkspace.Ribbon.ApplicationMenu.ToolAreaLeft.Tools));
            toolsContainerDictionary.Add("UcRibbonToolsContainer: CommonComponents.UnifiedClient.ApplicationMenuRight", new UcRibbonToolsContainer(toolbarWorkspace.Ribbon.ApplicationMenu.ToolAreaRight.Tools));
            toolsContainerDictionary.Add("UcRibbonToolsContainer: CommonComponents.UnifiedClient.QuickAccessToolBar", new UcRibbonToolsContainer(toolbarWorkspace.Ribbon.QuickAccessToolbar.Tools));
            toolsContainerDictionary.Add("UcRibbonToolsContainer: CommonComponents.UnifiedClient.QuickAccessToolBarContextMenu", new UcRibbonToolsContainer(toolbarWorkspace.Ribbon.QuickAccessToolbar.ContextMenuTools));
            toolsContainerDictionary.Add("UcRibbonToolsContainer: CommonComponents.UnifiedClient.TabItemToolBar", new UcRibbonToolsContainer(toolbarWorkspace.Ribbon.TabItemToolbar.Tools));

            // The status bar is built here but not added to this control; OnLoad adds it to the
            // parent form.
            ultraStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            
            this.ultraStatusBar.BorderStylePanel = UIElementBorderStyle.None;
            this.ultraStatusBar.Location = new System.Drawing.Point(0, 549);
            this.ultraStatusBar.Name = "ultraStatusBar";
            this.ultraStatusBar.Size = new System.Drawing.Size(806, 18);
            this.ultraStatusBar.SizeGripVisible = Infragistics.Win.DefaultableBoolean.True;
            this.ultraStatusBar.TabIndex = 17;
            this.ultraStatusBar.Text = "ultraStatusBar1";
            this.ultraStatusBar.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2007;

            // A label panel that sizes automatically from 200 pixels, a progress text panel, and a
            // control panel hosting a 100 pixel WinForms ProgressBar.
            statusLabel = this.ultraStatusBar.Panels.Add("statusLabel", Infragistics.Win.UltraWinStatusBar.PanelStyle.Label);
            statusLabel.MinWidth = 200;
            statusLabel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;

            progressBarInfo = new ProgressBar();
            progressBarInfo.Width = 100;

            progressBarInfo.Height = 16;

            progressLabel = this.ultraStatusBar.Panels.Add("progressLabel", Infragistics.Win.UltraWinStatusBar.PanelStyle.Label);
            progressLabel.MinWidth = 67;

            progressBar = this.ultraStatusBar.Panels.Add("progressBar", Infragistics.Win.UltraWinStatusBar.PanelStyle.Control);
            progressBar.MinWidth = 100;

            progressBar.Control = progressBarInfo;
            
            // Collapse and expand handlers save and restore the pane width and group header count.
            taskpaneWorkspace.NavigationPaneCollapsing += new Infragistics.Win.UltraWinExplorerBar.NavigationPaneCollapsingEventHandler(this.taskpaneWorkspace_NavigationPaneCollapsing);
            taskpaneWorkspace.NavigationPaneCollapsed += new System.EventHandler(this.taskpaneWorkspace_NavigationPaneCollapsed);
            taskpaneWorkspace.NavigationPaneExpanding += new Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandingEventHandler(this.taskpaneWorkspace_NavigationPaneExpanding);
            taskpaneWorkspace.NavigationPaneExpanded += new System.EventHandler(this.taskpaneWorkspace_NavigationPaneExpanded);
        }

        /// <summary>
        /// Устанавливает ссылку на объект <see cref="ShellLayoutViewPresenter"/>.
        /// </summary>
        /// <value>Ссылка на объект <see cref="ShellLayoutViewPresenter"/>.</value>
        [CreateNew()]
        public ShellLayoutViewPresenter Presenter {
            // Injected by the framework; sets the presenter's back reference and registers
            // findReplaceControl in its work item under "FindReplaceControl".
            set {
                presenter = value;
                presenter.View = this;
                presenter.WorkItem.Items.Add(findReplaceControl, "FindReplaceControl");
            }
        }

        protected override void OnLoad(EventArgs e){
            base.OnLoad(e);
            // The toolbars are moved from this control to the parent form, so OnLoad needs the
            // view to sit on a form; Office 2007 compatibility is switched on at this point too.
            toolbarWorkspace.DockWithinContainer = ParentForm;

            toolbarWorkspace.Office2007UICompatibility = true;
            ParentForm.Controls.Add(ultraStatusBar);
        }

        // Only the exact modifier counts: Ctrl alone sets 40 percent and Shift alone 80 percent,
        // any other case does nothing. The integer division drops the remainder first, so a width
        // of 806 gives 8 × 40 = 320 rather than 322.
        private void zoneSplitter_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (Control.ModifierKeys == Keys.Control) {
                taskpaneWorkspace.Width = (this.Width / 100) * 40;
            } else if (Control.ModifierKeys == Keys.Shift) {
                taskpaneWorkspace.Width = (this.Width / 100) * 80;
            }
        }

        #region Работа с StatusUpdateProvider и доступ к его интили ауляю.

        #region Методы, для обработки сообщений от UcStatusUpdateProvider.

        // The restore flag is raised only if the ribbon was expanded, so a minimized ribbon stays
        // minimized after the modal window.
        private void MinimizeRibbonMenuBeforeModalWindowShow() {
            if (!toolbarWorkspace.Ribbon.IsMinimized) {
                isNeedRestoreMimizeRibbonMenuValue = true;
            }
            toolbarWorkspace.Ribbon.IsMinimized = true;
        }

        private void RestoreOriginalMimimizeRibbonMenuValue() {
            // Runs once per minimize: the flag is cleared after the ribbon is expanded.
            if (isNeedRestoreMimizeRibbonMenuValue) {
                toolbarWorkspace.Ribbon.IsMinimized = false;
                isNeedRestoreMimizeRibbonMenuValue = false;
            }
        }

        private void SetStatusLabel(string text) {
            // The panel is written only when its text differs; null is stored as an empty string.
            if (statusLabel.Text != text) {
                statusLabel.Text = text ?? String.Empty;
            }
        }

        // Each property is written only when it changed. Maximum is set before Value, so a value
        // above the old maximum (say maximum 100 to 200 with value 150) fits the range when
        // assigned.
        private void SetProgressInfo(ProgressBarInfoState info) {
            if (progressLabel.Text != info.Info) {
                progressLabel.Text = info.Info ?? String.Empty;
            }
            if (progressBar.Visible != info.VisibleProgressBar) {
                progressBar.Visible = info.VisibleProgressBar;
            }
            if (progressBarInfo.Maximum != info.Max) {
                progressBarInfo.Maximum = info.Max;
            }
            if (progressBarInfo.Value != info.Value) {
                progressBarInfo.Value = info.Value;
            }
            // The state's Style number is cast straight to the WinForms ProgressBarStyle.
            ProgressBarStyle newStyle = (ProgressBarStyle)info.Style;
            if (progressBarInfo.Style != newStyle) {
                progressBarInfo.Style = newStyle;
            }
        }

        // Selected tab key, else the first tab's key, else null when the ribbon has no tabs.
        private string GetActiveMenuTab() {
            if(toolbarWorkspace.Ribbon.SelectedTab == null){
                if (toolbarWorkspace.Ribbon.Tabs.Count == 0) {
                    return null;
                }
                return toolbarWorkspace.Ribbon.Tabs[0].Key;
            }
            return toolbarWorkspace.Ribbon.SelectedTab.Key;
        }

        // Null selects the first tab. Otherwise a tab matches by its own key or by its
        // UnderlyingTab's key, so a stored key from a merged child ribbon still finds the shell
        // tab built from it. With no match the selection is unchanged; the key actually selected
        // is returned.
        private string SetActiveMenuTab(string activeMenuTab) {
            if (activeMenuTab == null) {
                if (toolbarWorkspace.Ribbon.Tabs.Count != 0) {
                    toolbarWorkspace.Ribbon.SelectedTab = toolbarWorkspace.Ribbon.Tabs[0];
                }
            } else {
                for (int i = 0; i < toolbarWorkspace.Ribbon.Tabs.Count; i++) {
                    RibbonTab tab = toolbarWorkspace.Ribbon.Tabs[i];
                    if (tab != null) {
                        if (tab.Key == activeMenuTab || (tab.UnderlyingTab != null && tab.UnderlyingTab.Key == activeMenuTab)) {
                            toolbarWorkspace.Ribbon.SelectedTab = toolbarWorkspace.Ribbon.Tabs[i];
                            break;
                        }
                    }
                }
            }
            return GetActiveMenuTab();
        }
        #endregion

        #endregion
        #region Обработка события добавления закладки в левую панель приложения.
        // The collapsed pane shows the group's text as it was when the group was added.
        private void taskpaneWorkspace_GroupAdded(object sender, Infragistics.Win.UltraWinExplorerBar.GroupEventArgs e) {
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup item = e.Group;
            if(item != null)
            	item.Settings.NavigationPaneCollapsedGroupAreaText = item.Text;
        }
        #endregion
        #region Создание\Свертывание\Развертывание левой панели приложения.
        
        #region Обработка события начала сворачивания левой панели приложения.
        private void taskpaneWorkspace_NavigationPaneCollapsing(object sender, Infragistics.Win.UltraWinExplorerBar.NavigationPaneCollapsingEventArgs e){
            // Taken before the collapse changes the pane, then also written to options when saved
            // state is on.
            navigationMaxGroupHeaders = taskpaneWorkspace.NavigationMaxGroupHeaders;
            
            taskpaneWorkspaceWidth = taskpaneWorkspace.Width;

            if( (options != null) && options.GetOptionValue<bool>(OptionUseLastSaveStateName) ){
                options.SetOptionValue<int>(OptionTaskPaneWidthName, taskpaneWorkspace.Width);
                options.SetOptionValue<int>(OptionNavigationMaxGroupHeadersName, taskpaneWorkspace.NavigationMaxGroupHeaders);
            }
        }
        #endregion
        #region Обработка события завершения сворачивания левой панели приложения.
        
        private void taskpaneWorkspace_NavigationPaneCollapsed(object sender, EventArgs e) {
            // Set to -1 once collapsed; the Expanded handler puts back the remembered or saved
            // count.
            taskpaneWorkspace.NavigationMaxGroupHeaders = -1;
        }

        #endregion
        #region Обработка события начала разворачивания левой панели приложения.

        private void taskpaneWorkspace_NavigationPaneExpanding(object sender, Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandingEventArgs e) {
            // With saved state on, the width comes from options; otherwise from the field filled
            // by the Collapsing handler, which holds 0 until that handler has run.
            if( (options != null) && options.GetOptionValue<bool>(OptionUseLastSaveStateName) ){
                e.PreferredWidth = options.GetOptionValue<int>(OptionTaskPaneWidthName);
            } else {
                e.PreferredWidth = taskpaneWorkspaceWidth;
            }
        }
        #endregion
        #region Обработка события завершения разворачивания левой панели приложения.

        private void taskpaneWorkspace_NavigationPaneExpanded(object sender, EventArgs e) {
            // Restores the header count that was reset to -1 on collapse.
            if( (options != null) && options.GetOptionValue<bool>(OptionUseLastSaveStateName) ){
                taskpaneWorkspace.NavigationMaxGroupHeaders = options.GetOptionValue<int>(OptionNavigationMaxGroupHeadersName);
            }
            else {
                taskpaneWorkspace.NavigationMaxGroupHeaders = navigationMaxGroupHeaders;
                
            }
        }
        #endregion
        #endregion
        
        #region IUnifiedClientApplicationClosingSubscriber Members

        void IUnifiedClientApplicationClosingSubscriber.ApplicationClosing(WindowCloseReason closeReason, WindowCloseOriginator closeOriginator, FormClosingEventArgs e){
            // On closing, the header count and minimized state are stored; the width is stored
            // only when the pane is expanded, so a collapsed pane's width does not replace the
            // saved one.
            if( (options != null) && options.GetOptionValue<bool>(OptionUseLastSaveStateName) ){
                options.SetOptionValue<int>(OptionNavigationMaxGroupHeadersName, taskpaneWorkspace.NavigationMaxGroupHeaders);
                options.SetOptionValue<bool>(OptionRibbonMinimizedName, toolbarWorkspace.Ribbon.IsMinimized);
                if (taskpaneWorkspace.NavigationPaneExpandedState == Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Expanded) {
                    options.SetOptionValue<int>(OptionTaskPaneWidthName, taskpaneWorkspace.Width);
                }
            }
        }

        #endregion

        #region IMemberInitializeView implementation

        private IWindowsTreeService windowsTreeService;
        private IUcOptionsPrivateService optionsService;
        private IUcCommandService commandService;
        /// <summary>
        /// Выполняет инициализацию свойств и полей данного экземпляра.
        /// </summary>
        /// <param name="workItem">Рабочий элемент ULTRA Framework.</param>
        /// <param name="windowsTreeService"><see cref="IWindowsTreeService"/> используемый данным экземпляром.</param>
        /// <param name="commandService"><see cref="IUcCommandService"/> используемый данным экземпляром.</param>
        [InjectionMethod()]
        public void Initialize(WorkItem workItem, IWindowsTreeService windowsTreeService, IUcCommandService commandService, IUcOptionsPrivateService optionsService) {
            // The services are stored first because InitializeOptions, called below, uses
            // optionsService.
            this.windowsTreeService = windowsTreeService;
            this.commandService = commandService;
            this.optionsService = optionsService;

            toolbarWorkspace.WorkspaceName = "ToolbarWorkspace";            

            // The window workspace view and the task pane are registered in the work item, the
            // pane under the name "TaskpaneWorkspace".
            workItem.Items.Add(taskWindowWorkspaceView1);
            workItem.Workspaces.Add(taskpaneWorkspace, "TaskpaneWorkspace");
            
            
            // Both providers are added to the root work item under their type names so the whole
            // application finds them, and each gets this view at once, since their methods use it.
            updateProvider = workItem.RootWorkItem.Providers.AddNew<StatusUpdateProvider, IUcVisualStateUpdateProvider>(typeof(StatusUpdateProvider).FullName);
            updateProvider.SetView(this);

            ribonProvider = workItem.RootWorkItem.Providers.AddNew<RibbonCommandNodeVisualizationProvider, IVisualizationElementProvider>(typeof(RibbonCommandNodeVisualizationProvider).FullName);
            ribonProvider.SetView(this);

            InitializeOptions();

            // Registers this work item as publisher of the window-tree command, which
            // UcShowWindowsTreeWindowCommandHandler handles.
            this.commandService.RegisterPublishers(workItem,
                "command: UnifiedClient.CAI.Interface.UcShowWindowsTreeWindow", CommandNodeHandlerPublisherType.Publisher
            );
        }

        /// <summary>
        /// Представляет метод для обработки сообщения о переходе к текущему окну.
        /// </summary>
        [CommandHandler("command: UnifiedClient.CAI.Interface.WindowNavigationBack")]
        public void UcWindowNavigationBackCommandHandler(object sender, EventArgs e) {
            // The three navigation handlers only pass a direction to the windows tree service.
            windowsTreeService.ActivateWindow(NavigationDirection.NavigationBack);
        }

        /// <summary>
        /// Представляет метод для обработки сообщения о переходе к следующему окну.
        /// </summary>
        [CommandHandler("command: UnifiedClient.CAI.Interface.NavigationForward")]
        public void UcWindowNavigationForwardCommandHandler(object sender, EventArgs e) {
            windowsTreeService.ActivateWindow(NavigationDirection.NavigationForward);
        }

        /// <summary>
        /// Представляет метод для обработки сообщения о переходе к родительскому окну.
        /// </summary>
        [CommandHandler("command: UnifiedClient.CAI.Interface.NavigationUp")]
        public void UcWindowNavigationUpCommandHandler(object sender, EventArgs e) {
            windowsTreeService.ActivateWindow(NavigationDirection.NavigationUp);
        }

        /// <summary>
        /// Представляет метод для обработки сообщения о закрытии главного окна приложения.
        /// </summary>
        [CommandHandler("command: UnifiedClient.CAI.Interface.ApplicationExit")]
        public void UcApplicationExitCommandHandler(object sender, EventArgs e) {
            ParentForm.Close();
        }

        /// <summary>
        /// Представляет метод для обработки сообщения о показе профиля службы разработки.
        /// </summary>
        [CommandHandler("command: UnifiedClient.CAI.Interface.ShowServiceProfile")]
        public void UcShowServiceProfileCommandHandler(object sender, EventArgs e) {
            // If the options editor window is already open it is activated. Otherwise a child work
            // item keyed "<class id>[WorkItem]" is reused or created with its context and layout,
            // and the window is shown. Because the work item is kept, reopening reuses the same
            // context and layout objects.
            IWindowsManagerPrivateService wms = presenter.WorkItem.Services.Get<IWindowsManagerPrivateService>(true);
            if (wms.Contains(OptionsEditorLayout.OptionsEditorLayoutClassId)) {
                wms.Activate(OptionsEditorLayout.OptionsEditorLayoutClassId);
            } else {
                string layoutFullKey = OptionsEditorLayout.OptionsEditorLayoutClassId.ToString();
                PresentationContext context;
                OptionsEditorLayout layout;
                WorkItem layoutWorkItem = presenter.WorkItem.WorkItems[layoutFullKey + "[WorkItem]"];
                if (layoutWorkItem == null) {
                    layoutWorkItem = presenter.WorkItem.WorkItems.AddNew<WorkItem>(layoutFullKey + "[WorkItem]");

                    context = new PresentationContext(OptionsEditorLayout.OptionsEditorLayoutClassId, null, new FeatureContextBase(Guid.NewGuid()));
                    context.WindowTitle = "Редактор настроек";
                    context.WindowDescription = "Позволяет редактировать настройки подсистем вручную";

                    layout = new OptionsEditorLayout(context);
                    
                    layoutWorkItem.Items.Add(context, layoutFullKey + "[PresentationContext]");
                    layoutWorkItem.Items.Add(layout, layoutFullKey + "[OptionsEditorLayout]");
                    layoutWorkItem.SmartParts.Add(layout, context.Name);
                    
                } else {
                    context = layoutWorkItem.Items.Get<PresentationContext>(layoutFullKey + "[PresentationContext]");
                    layout = layoutWorkItem.Items.Get<OptionsEditorLayout>(layoutFullKey + "[OptionsEditorLayout]");
                }

                wms.Show(context, layoutWorkItem, layout);
            }
        }

        /// <summary>
        /// Представляет метод для обработки сообщения о показе журнала системных событий.
        /// </summary>
        [CommandHandler("command: UnifiedClient.CAI.Interface.ShowServiceJournal")]
        public void UUcShowServiceJournalCommandHandler(object sender, EventArgs e) {
            // Same flow as the service profile handler, for the event log view and its own keys.
            IWindowsManagerPrivateService wms = presenter.WorkItem.Services.Get<IWindowsManagerPrivateService>(true);
            if (wms.Contains(UcEventLog.UcEventLogView.UcEventLogViewClassId)) {
                wms.Activate(UcEventLog.UcEventLogView.UcEventLogViewClassId);
            } else {
                string layoutFullKey = UcEventLog.UcEventLogView.UcEventLogViewClassId.ToString();
                PresentationContext context;
                UcEventLog.UcEventLogView layout;
                WorkItem layoutWorkItem = presenter.WorkItem.WorkItems[layoutFullKey + "[WorkItem]"];
                if (layoutWorkItem == null) {
                    layoutWorkItem = presenter.WorkItem.WorkItems.AddNew<WorkItem>(layoutFullKey + "[WorkItem]");

                    context = new PresentationContext(UcEventLog.UcEventLogView.UcEventLogViewClassId, null, new FeatureContextBase(Guid.NewGuid()));
                    context.WindowTitle = "Журнал сообщений";
                    context.WindowDescription = "Просмотр системных и пользовательских событий.";

                    layout = new UcEventLog.UcEventLogView(context);
                    layoutWorkItem.Items.Add(context, layoutFullKey + "[PresentationContext]");
                    layoutWorkItem.Items.Add(layout, layoutFullKey + "[UcEventLogView]");
                    layoutWorkItem.SmartParts.Add(layout, context.Name);
                } else {
                    context = layoutWorkItem.Items.Get<PresentationContext>(layoutFullKey + "[PresentationContext]");
                    layout = layoutWorkItem.Items.Get<UcEventLog.UcEventLogView>(layoutFullKey + "[UcEventLogView]");
                }
                
                wms.Show(context, layoutWorkItem, layout);
            }
        }


        /// <summary>
        /// Представляет метод для обработки сообщения об отображении панели служебных окон.
        /// </summary>
        [CommandHandler("command: UnifiedClient.CAI.Interface.UcShowWindowsListWindow")]
        public void UcShowWindowsListWindowCommandHandler(object sender, EventArgs e) {
            // The cast requires CommandNodeEventArgs. With "Bounds" from a ribbon tool, the popup
            // opens at the bounds' bottom-right corner: bounds at (10, 20) sized 30 × 40 give (40,
            // 60). The tree view is then half of the bounds' X wide and half this view's height
            // high. Without bounds it is half this view's size and is shown without a point.
            CommandNodeEventArgs args = (CommandNodeEventArgs)e;

            DataContextHelper helper = new DataContextHelper(args.CallContext);
            Rectangle contextItemValue;
            Point point;
            if (helper.TryGetContextItemValue("Bounds", out contextItemValue)) {
                point = new Point(contextItemValue.Location.X + contextItemValue.Width, contextItemValue.Location.Y + contextItemValue.Height);
                Size newSize = new Size(contextItemValue.Location.X / 2, Size.Height / 2);
                shellWindowTreeView.Size = newSize;
                ultraPopupControlContainer.Show(this, point);
            } else {
                Size newSize = new Size(Size.Width / 2, Size.Height / 2);
                shellWindowTreeView.Size = newSize;
                ultraPopupControlContainer.Show(this);
                return;
            }
        }

        /// <summary>
        /// Представляет метод для обработки сообщения об отображении панели служебных окон.
        /// </summary>
        [CommandHandler("command: UnifiedClient.CAI.Interface.UcShowWindowsTreeWindow")]
        public void UcShowWindowsTreeWindowCommandHandler(object sender, EventArgs e) {
            // "Point" and "Size" from the call context are optional. The defaults are the screen
            // position of the window workspace's top-left corner, and its full width by two thirds
            // of its height, using integer division: a height of 416 gives 416 / 3 × 2 = 276.
            CommandNodeEventArgs args = (CommandNodeEventArgs)e;

            DataContextHelper helper = new DataContextHelper(args.CallContext);
            Point point;
            if (!helper.TryGetContextItemValue("Point", out point)) {
                point = taskWindowWorkspaceView1.PointToScreen(new Point(0,0));
            }
            Size size;
            if (!helper.TryGetContextItemValue("Size", out size)) {
                size = new Size(taskWindowWorkspaceView1.Bounds.Size.Width, taskWindowWorkspaceView1.Bounds.Size.Height/3 * 2);
            }
            shellWindowTreeView.Size = size;
            ultraPopupControlContainer.Show(this, point);
        }
        #endregion

        /// <summary>
        /// Инициализация опций пользователя.
        /// </summary>
        private void InitializeOptions() {
            // Builds the view's options with defaults taken from the controls' current state. It
            // then registers them, reads any saved values, saves them back and applies them.
            // AddDataContext must come before Read and Save, which look the options up by name.
            options = new OptionsDataContextBase(
                OptionsShellLayoutViewName,
                Resources.Str_ShellLayoutViewOptionsName,
                Resources.Str_ShellLayoutViewOptionsDescription
            );

            options.AddDefault<bool>(
                new BoolDefaultOptionItem(
                    OptionUseLastSaveStateName,
                    "Сохранять параметры",
                    "Данный параметр определяет сохраняет ли ЕКП параметры автоматически, при их изменении из пользовательского интерфейса.",
                    true)
            );

            options.AddDefault(
                new IntDefaultOptionItem(
                    OptionTaskPaneWidthName,
                    "Размер панели задач",
                    "Размер панели задач.",
                    taskpaneWorkspace.Width,
                    OptionEditorSettings.HiddenOption)
            );

            options.AddDefault(
                new BoolDefaultOptionItem(
                    OptionRibbonMinimizedName,
                    "Свернуть ленточное меню",
                    "Данный параметр определяет свернуто или развернуто ленточное меню.",
                    toolbarWorkspace.Ribbon.IsMinimized,
                    OptionEditorSettings.HiddenOption)
            );

            options.AddDefault(
                new BoolDefaultOptionItem(
                    OptionShowStatusBarName,
                    "Отображать строку состояния",
                    "Данный параметр определяет показывать или скрыть строку состояния.",
                    ultraStatusBar.Visible,
                    OptionEditorSettings.DefaultOption)
            );
            options.AddDefault(
                new IntDefaultOptionItem(
                    OptionNavigationMaxGroupHeadersName,
                    "Отображать строку состояния",
                    "Данный параметр определяет показывать или скрыть строку состояния.",
                    taskpaneWorkspace.NavigationMaxGroupHeaders,
                    OptionEditorSettings.HiddenOption)
            );
            optionsService.AddDataContext(options);

            // Errors while reading are swallowed, so missing or unreadable stored options leave
            // the defaults in place; Save then writes the resulting values.
            try {
                optionsService.Read(options.Name);
            } catch { }
            
            optionsService.Save(options.Name);

            // Status bar visibility is applied always; width, minimize state and header count are
            // applied only when saved state is on, and the header count only while the pane is
            // expanded.
            ultraStatusBar.Visible = options.GetOptionValue<bool>(OptionShowStatusBarName);
            
            if (options.GetOptionValue<bool>(OptionUseLastSaveStateName)) {
                taskpaneWorkspace.Width = options.GetOptionValue<int>(OptionTaskPaneWidthName);
                this.toolbarWorkspace.Ribbon.IsMinimized = options.GetOptionValue<bool>(OptionRibbonMinimizedName);
                if (taskpaneWorkspace.NavigationPaneExpandedState == Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Expanded) {
                    taskpaneWorkspace.NavigationMaxGroupHeaders = options.GetOptionValue<int>(OptionNavigationMaxGroupHeadersName);
                }
            }
        }
    }
}
