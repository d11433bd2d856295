/*
 * Builds the window switcher as a tree, with windows under their subsystem and optional named
 * group, and turns picking a node into activation of that window. Two command handlers clear the
 * tree and call LoadTree, which creates a WindowVisualisationInfo for each node and wraps it in a
 * WindowTreeNode; each info object keeps the child collection of its tree node, so it also serves
 * as the place where children are added. LoadTree and LoadSubTree also return the info of the
 * active window, and the handlers make its node the tree's active node. Mouse and keyboard
 * handlers keep the hovered or active node in htn, which fills the status group box and is read by
 * the copy-title menu item. Initialize must be called first, because the handlers use the service
 * it stores.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.ExceptionHandling;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using System.Linq;
using Infragistics.Win.UltraWinExplorerBar;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    [SmartPart]
    public partial class WindowTreeView : UserControl
    {
        /// <summary>
        /// How LoadTree arranges windows: none puts each window straight under the root, and
        /// subsystem first adds one node per subsystem name.
        /// </summary>
        public enum WindowGrouping
        {
            none = 0,
            subsystem = 1// группировка по подсистемам
        }

        /// <summary>
        /// Data behind one tree node. The filled fields decide the kind: a window when Window is
        /// set, a subsystem when only SubsystemInfo is set, and a group when neither is set.
        /// </summary>
        private class WindowVisualisationInfo
        {
            private string text;

            /// <summary>
            /// Window node when windowInfo is non-null; LoadTree passes a null window with a
            /// subsystem context to make a subsystem node.
            /// </summary>
            public WindowVisualisationInfo(IWindowInfo windowInfo, SubsystemInstanceInfoContext subsystemInfo)
            {
                Window = windowInfo;
                SubsystemInfo = subsystemInfo;
            }

            /// <summary>
            /// Group node; the text is the group name, or empty for the root container that wraps
            /// windowTree.Nodes.
            /// </summary>
            public WindowVisualisationInfo(string text)
            {
                this.text = text;
            }

            public bool IsWindow { get { return Window != null; } }
            /// <summary>
            /// The three Is properties test the same two fields, so exactly one of them is true for
            /// any instance.
            /// </summary>
            public bool IsSubsystem { get { return Window == null && SubsystemInfo != null; } }
            public bool IsGroup { get { return Window == null && SubsystemInfo == null; } }
            public int Order { get; set; }
            public IWindowInfo Window { get; private set; }
            public SubsystemInstanceInfoContext SubsystemInfo { get; set; }

            /// <summary>
            /// Computed on each read, so a renamed window shows its new title the next time the
            /// tree is painted.
            /// </summary>
            public string Text 
            { 
                get
                {
                    // A disposed window is no longer read and falls through to the subsystem or
                    // group text.
                    if (Window != null && !Window.IsDisposed)
                    {
                        if (string.IsNullOrEmpty(Window.WindowTitle))
                            return "<Без названия>";
                        else
                            return Window.WindowTitle;
                    }
                    else if (SubsystemInfo != null)
                    {
                        // A subsystem with a UfName shows its presentation WindowListTitle when
                        // that is set, and otherwise the UfName.
                        if (string.IsNullOrEmpty(SubsystemInfo.UfName))
                            return "<Подсистема>";
                        else
                            return SubsystemInfo.PresentationContext.WindowListTitle ?? SubsystemInfo.UfName;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(text))
                            return "<Группа>";
                        else
                            return text;
                    }
                }
            }

            /// <summary>
            /// Child collection of the matching UltraTreeNode, set right after that node is
            /// created; it must be set before anything is added under this info.
            /// </summary>
            public TreeNodesCollection Nodes { get; set; }
        }

        /// <summary>
        /// Tree node whose text and highlight come from its WindowVisualisationInfo and not from
        /// stored values.
        /// </summary>
        private class WindowTreeNode : UltraTreeNode
        {
            public WindowTreeNode(AppearancesCollection apperances, WindowVisualisationInfo windowInfo)
            {
                if (windowInfo == null)
                    throw new ArgumentNullException("windowInfo");

                WindowInfo = windowInfo;
                // Only a window that is active gets the ActiveWindow look with a solid border.
                // Subsystem and group nodes reach the else branch too, and LoadTree then replaces
                // their appearance.
                if (WindowInfo.Window != null && WindowInfo.Window.IsActive)
                {
                    if (apperances.Exists("ActiveWindow"))
                    {
                        this.Override.NodeAppearance = apperances["ActiveWindow"];
                        this.Override.BorderStyleNode = UIElementBorderStyle.Solid;
                    }
                }
                else
                {
                    if (apperances.Exists("Window"))
                    {
                        this.Override.NodeAppearance = apperances["Window"];
                        this.Override.BorderStyleNode = UIElementBorderStyle.Rounded1;
                    }
                }

                // Every node starts expanded, so all levels can be seen once the tree is built.
                Expanded = true;
            }

            /// <summary>
            /// The setter is empty on purpose, so the text can't be changed from outside and always
            /// follows WindowInfo.Text.
            /// </summary>
            public override string Text
            {
                get
                {
                    return WindowInfo.Text;
                }
                set
                {
                }
            }

            /// <summary>
            /// Selection is taken from the window's IsActive state, and the setter ignores the
            /// tree's changes. The constructor sets SelectionType to None so that user clicks don't
            /// fight this.
            /// </summary>
            public override bool Selected
            {
                get
                {
                    return WindowInfo.Window != null && WindowInfo.Window.IsActive;
                }
                set
                {
                }
            }

            public WindowVisualisationInfo WindowInfo { get; private set; }
        }

        /// <summary>
        /// Set by Initialize; it is used to load windows and to activate the chosen one.
        /// </summary>
        private IWindowsTreeService windowsTreeService;
        private IUcCommandService commandService;
        /// <summary>
        /// Last node shown in the status area, either hovered or active. MouseMove compares against
        /// it to skip repeated updates, and copyWindowTitleTool_Click copies its title.
        /// </summary>
        private UltraTreeNode htn;

        #region Constructors

        public WindowTreeView()
        {
            InitializeComponent();

            // Replaces some designer settings: no border, no built-in selection (see
            // WindowTreeNode.Selected), and hot tracking so that HotTrackingNode is set for
            // MouseMove.
            windowTree.BorderStyle = UIElementBorderStyle.None;
            windowTree.Override.SelectionType = SelectType.None;
            windowTree.Override.HotTracking = DefaultableBoolean.True;

            windowTree.AfterActivate += new AfterNodeChangedEventHandler(windowTree_AfterActivate);
            windowTree.MouseClick += new MouseEventHandler(windowTree_MouseClick);
            windowTree.KeyDown += new KeyEventHandler(windowTree_KeyDown);
            // mouse manage
            windowTree.MouseMove += new MouseEventHandler(windowTree_MouseMove);
        }

        //перемещение фокуса к списку по Enter из верхней вкладки
        protected override void OnEnter(EventArgs e)
        {
            // Focus moves on to the tree so the arrow keys, Enter and Escape work at once.
            base.OnEnter(e);
            windowTree.Focus();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Инициализация регистрация на команду.
        /// </summary>
        /// <param name="workItem">Рабочий элемент.</param>
        /// <param name="windowsTreeService">Сервис списка окон.</param>
        /// <param name="commandService">Сервис регистрации отправителей и получателей команд.</param>
        [InjectionMethod]
        public void Initialize(WorkItem workItem,  IWindowsTreeService windowsTreeService, IUcCommandService commandService)
        {
            // The handlers below need these services, so this injection step must run before any
            // command arrives.
            this.windowsTreeService = windowsTreeService;
            this.commandService = commandService;
            // Registers this view as a publisher of both window-list commands on the given work
            // item.
            commandService.RegisterPublishers(workItem, "command: UnifiedClient.CAI.Interface.UcShowWindowsTreeWindow", CommandNodeHandlerPublisherType.Publisher);
            commandService.RegisterPublishers(workItem, "command: UnifiedClient.CAI.Interface.UcShowWindowsListWindow", CommandNodeHandlerPublisherType.Publisher);
        }

        /// <summary>
        /// Обработчик команды "UcShowWindowsListWindowCommand".
        /// </summary>
        /// <param name="sender">Отправитель команды.</param>
        /// <param name="e">Состояние кнопки.</param>
        [CommandHandler("command: UnifiedClient.CAI.Interface.UcShowWindowsListWindow")]
        public void UcShowWindowsListWindowCommandHandler(object sender, EventArgs e)
        {
            // Assumes the command infrastructure always sends a CommandNodeEventArgs; any other
            // EventArgs type throws InvalidCastException.
            CommandNodeEventArgs args = (CommandNodeEventArgs)e;
            // The tree is rebuilt only when the ribbon drop-down opens. Any other event for this
            // command only focuses the existing tree.
            if (args.EventName == "UcRibbonToolEvent: CommonComponents.UnifiedClient.BeforeToolDropdown")// было выпадание
            {
                windowTree.Nodes.Clear();
                WindowVisualisationInfo container = new WindowVisualisationInfo(string.Empty) { Nodes = windowTree.Nodes };
                // A short list: the most recent top windows up to TopWindowMaxCount, in the
                // service's order (no comparison), with no child windows (loadFullTree false).
                WindowVisualisationInfo activeNode = LoadTree(container, windowsTreeService, windowTree.Appearances, windowsTreeService.GetTopWindows(windowsTreeService.TopWindowMaxCount), null, WindowGrouping.subsystem, false);
                ultraExpandableGroupBox.Text = string.Empty;
                ultraLabel.Text = string.Empty;
                // The returned info's Nodes belong to the active window's node, so ParentNode is
                // that node itself.
                if (activeNode != null)
                    windowTree.ActiveNode = activeNode.Nodes.ParentNode;
            }

            windowTree.Select();
        }

        /// <summary>
        /// Обработчик команды "UcShowWindowsTreeWindowCommand".
        /// </summary>
        /// <param name="sender">Отправитель команды.</param>
        /// <param name="e">Состояние кнопки.</param>
        [CommandHandler("command: UnifiedClient.CAI.Interface.UcShowWindowsTreeWindow")]
        public void UcShowWindowsTreeWindowCommandHandler(object sender, EventArgs e)
        {
            CommandNodeEventArgs args = (CommandNodeEventArgs)e;
            windowTree.Nodes.Clear();
            WindowVisualisationInfo container = new WindowVisualisationInfo(string.Empty) { Nodes = windowTree.Nodes };
            // The full list: every window and its children, newest first. The comparison puts
            // item2 before item1, so a window loaded at 10:05 comes before one loaded at 10:00.
            WindowVisualisationInfo activeNode = LoadTree(container, windowsTreeService, windowTree.Appearances, windowsTreeService.GetWindows(), (item1, item2) => item2.LoadTime.CompareTo(item1.LoadTime), WindowGrouping.subsystem, true);
            ultraExpandableGroupBox.Text = string.Empty;
            ultraLabel.Text = string.Empty;
            if (activeNode != null)
                windowTree.ActiveNode = activeNode.Nodes.ParentNode;

            windowTree.Select();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Отображение дерева объектов.
        /// </summary>
        private WindowVisualisationInfo LoadTree(WindowVisualisationInfo owner, IWindowsTreeService wts, AppearancesCollection apperances, IEnumerable<IWindowInfo> windows, Comparison<IWindowInfo> comparison, WindowGrouping grouping, bool loadFullTree)
        {
            // Both caches live for one call only, so each rebuild makes its subsystem and group
            // nodes again.
            Dictionary<string, WindowVisualisationInfo> subsystemCache = new Dictionary<string, WindowVisualisationInfo>();
            Dictionary<string, WindowVisualisationInfo> groupCache = new Dictionary<string, WindowVisualisationInfo>();

            WindowVisualisationInfo activeNodes = null;

            IWindowInfo activeWindow;
            string activeSubsystemName = string.Empty;
            // If there is no active window the name stays empty, and no subsystem gets the
            // ActiveSubsystem look unless its Name is empty too.
            if (wts.TryGetActiveWindow(out activeWindow))
                activeSubsystemName = activeWindow.SubsystemInfo.Name;

            List<IWindowInfo> sortedWindows = new List<IWindowInfo>(windows);
            if (comparison != null)
                sortedWindows.Sort(comparison);

            foreach (var window in sortedWindows)
            {
                // With grouping none, windows and groups go straight under owner.
                WindowVisualisationInfo currentNode = owner;
                if (grouping == WindowGrouping.subsystem)
                {

                    SubsystemInstanceInfoContext subsystemInfo = window.SubsystemInfo;
                    // Windows of one subsystem share a single node keyed by subsystem Name; the
                    // node is placed where the first such window appears in the sorted order.
                    if (!subsystemCache.TryGetValue(subsystemInfo.Name, out currentNode))
                    {
                        currentNode = new WindowVisualisationInfo(null, subsystemInfo);
                        WindowTreeNode subsystemNode = new WindowTreeNode(apperances, currentNode);
                        if (activeSubsystemName == subsystemInfo.Name)
                        {
                            if (apperances.Exists("ActiveSubsystem"))
                                subsystemNode.Override.NodeAppearance = apperances["ActiveSubsystem"];
                        }
                        else
                        {
                            if (apperances.Exists("Subsystem"))
                                subsystemNode.Override.NodeAppearance = apperances["Subsystem"];
                        }

                        // Subsystem nodes don't highlight on hover and get 5 extra pixels above
                        // them to separate the blocks.
                        subsystemNode.Override.HotTracking = DefaultableBoolean.False;
                        subsystemNode.Override.NodeSpacingBefore = 5;
                        owner.Nodes.Add(subsystemNode);
                        currentNode.Nodes = subsystemNode.Nodes;
                        subsystemCache.Add(subsystemInfo.Name, currentNode);
                    }
                }

                if (!string.IsNullOrEmpty(window.Context.WindowGroupName))
                {
                    // The key joins the subsystem name and the group name, so the same group name
                    // in two subsystems gives two separate group nodes.
                    string groupKey = window.SubsystemInfo.Name + "/" + window.Context.WindowGroupName;
                    WindowVisualisationInfo groupInfo = null;
                    if (!groupCache.TryGetValue(groupKey, out groupInfo))
                    {
                        groupInfo = new WindowVisualisationInfo(window.Context.WindowGroupName);
                        WindowTreeNode groupNode = new WindowTreeNode(apperances, groupInfo);
                        if (apperances.Exists("Group"))
                            groupNode.Override.NodeAppearance = apperances["Group"];

                        groupNode.Override.HotTracking = DefaultableBoolean.False;
                        groupNode.Override.NodeSpacingBefore = 1;
                        currentNode.Nodes.Add(groupNode);
                        groupInfo.Nodes = groupNode.Nodes;
                        groupCache.Add(groupKey, groupInfo);
                    }
                    currentNode = groupInfo;
                }

                // Inside a group or the root, currentNode.SubsystemInfo is null, so only windows
                // placed directly under a subsystem node carry that subsystem here.
                WindowVisualisationInfo windowNode = new WindowVisualisationInfo(window, currentNode.SubsystemInfo);
                var visualWindowNode = new WindowTreeNode(apperances, windowNode);
                currentNode.Nodes.Add(visualWindowNode);
                windowNode.Nodes = visualWindowNode.Nodes;

                // A top-level active window always wins. A child found by LoadSubTree is used only
                // if no active window has been found yet.
                if (window.IsActive)
                    activeNodes = windowNode;

                WindowVisualisationInfo innerActive = null;
                if (loadFullTree)
                    LoadSubTree(apperances, windowNode, window.Nodes, comparison, out innerActive);

                // Example: window A with active child B, then active window C. After A the result
                // is B, and after C it is C.
                activeNodes = activeNodes ?? innerActive;
            }

            // Null when no loaded window is active; the handlers then leave ActiveNode unchanged.
            return activeNodes;
        }

        /// <summary>
        /// Adds windowInfo.Nodes below parentInfo to any depth and reports the active window it
        /// finds. comparison must not be null, because List.Sort throws on null; LoadTree calls
        /// this only when loadFullTree is true.
        /// </summary>
        private void LoadSubTree(AppearancesCollection apperances, WindowVisualisationInfo parentInfo, IEnumerable<IWindowInfo> windows, Comparison<IWindowInfo> comparison, out WindowVisualisationInfo activeWindowVisualisation)
        {
            activeWindowVisualisation = null;
            List<IWindowInfo> sortedSubWindows = new List<IWindowInfo>(windows);
            sortedSubWindows.Sort(comparison);

            foreach (var windowInfo in sortedSubWindows)
            {
                // Children take their parent's SubsystemInfo, which is null below grouped or
                // ungrouped windows.
                var childNodeInfo = new WindowVisualisationInfo(windowInfo, parentInfo.SubsystemInfo);
                var childTreeNode = new WindowTreeNode(apperances, childNodeInfo);
                parentInfo.Nodes.Add(childTreeNode);
                childNodeInfo.Nodes = childTreeNode.Nodes;

                if (windowInfo.IsActive)
                    activeWindowVisualisation = childNodeInfo;

                WindowVisualisationInfo activeWindowRec;
                LoadSubTree(apperances, childNodeInfo, windowInfo.Nodes, comparison, out activeWindowRec);
                // Keeps the nearest active match. An active window at this level replaces one
                // found earlier, while one found deeper counts only if nothing was found before.
                activeWindowVisualisation = activeWindowVisualisation ?? activeWindowRec;
            }
        }

        #endregion

        private void windowTree_MouseMove(object sender, MouseEventArgs e)
        {
            // When the mouse is over no node, the active node is shown instead, so keyboard
            // selection stays in the status area.
            UltraTreeNode node = windowTree.HotTrackingNode ?? windowTree.ActiveNode;

            // MouseMove fires often, so the labels are rebuilt only when the shown node changes.
            if (ReferenceEquals(htn, node))
                return;
            htn = node;

            ultraExpandableGroupBox.Text = string.Empty;
            ultraLabel.Text = string.Empty;
            copyWindowTitleTool.Enabled = false;

            if (htn == null)
                return;

            // Every node in this tree is built as a WindowTreeNode, so the cast holds.
            WindowTreeNode htnm = (WindowTreeNode)htn;
            if (htnm.WindowInfo.IsWindow)
            {
                IWindowInfo window = htnm.WindowInfo.Window;
                // Group box header: title, subsystem name, and load time in the current culture's
                // format.
                ultraExpandableGroupBox.Text = string.Format("{1}; Подсистема:{0}; Создано: {2}", window.SubsystemInfo.UfName, window.WindowTitle, window.LoadTime);
                ultraLabel.Text = window.Context.WindowDescription;
                copyWindowTitleTool.Enabled = true;
            }
        }

        private void windowTree_AfterActivate(object sender, NodeEventArgs e)
        {
            // пользователь выбрал ноду клавиатурой
            WindowTreeNode node = (WindowTreeNode)e.TreeNode;

            // Subsystem and group nodes turn copying off; only window nodes turn it back on.
            copyWindowTitleTool.Enabled = false;
            if (node.WindowInfo.IsWindow)
            {
                IWindowInfo window = node.WindowInfo.Window;
                ultraExpandableGroupBox.Text = string.Format("{1}; Подсистема:{0}; Создано: {2}", window.SubsystemInfo.UfName, window.WindowTitle, window.LoadTime);
                ultraLabel.Text = window.Context.WindowDescription;
                copyWindowTitleTool.Enabled = true;
            }
        }

        private void windowTree_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape hides the form that holds this view.
            if (e.KeyCode == Keys.Escape)
            {
                this.ParentForm.Hide();
            }

            if (this.windowTree.ActiveNode == null)
            {
                return;
            }

            // Keyboard use moves the copy target to the active node, so Ctrl+C copies the title of
            // the window being looked at.
            htn = windowTree.ActiveNode;

            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.C))
            {
                copyWindowTitleTool_Click(sender, EventArgs.Empty);
            }

            if ((e.KeyCode == Keys.Space) || (e.KeyCode == Keys.Return))
            {
                WindowTreeNode node = (WindowTreeNode)this.windowTree.ActiveNode;
                // если это нода окна, то надо произвести навигацию в выбранное окно
                if (node.WindowInfo.IsWindow)
                {
                    IWindowInfo window = node.WindowInfo.Window;
                    // Windows with CanNavigate false stay in the list and nothing happens.
                    if (window.CanNavigate)
                    {
                        // The tree is cleared and the form hidden before activation; the next
                        // command rebuilds the tree.
                        this.windowTree.Nodes.Clear();
                        this.ParentForm.Hide();
                        this.windowsTreeService.ActivateWindow(window);
                    }
                }
            }
        }

        private void windowTree_MouseClick(object sender, MouseEventArgs e)
        {
            if (windowTree.ActiveNode == null)
                return;

            // Only left clicks navigate; right clicks are left to the context menu.
            if (e.Button != MouseButtons.Left)
                return;

            var node = windowTree.GetNodeFromPoint(new System.Drawing.Point(e.X, e.Y));

            WindowTreeNode actNode = (WindowTreeNode)this.windowTree.ActiveNode;

            // Navigates only when the click hits the active node, so clicks on empty space or on a
            // subsystem or group node do nothing.
            if (actNode.WindowInfo.IsWindow && ReferenceEquals(node, actNode))
            {
                IWindowInfo window = actNode.WindowInfo.Window;
                if (window.CanNavigate)
                {
                    this.windowTree.Nodes.Clear();
                    this.ParentForm.Hide();
                    this.windowsTreeService.ActivateWindow(window);
                }
            }
        }

        private void copyWindowTitleTool_Click(object sender, EventArgs e)
        {
            // htn may be null or a non-window node; in both cases nothing is copied.
            WindowTreeNode htnm = htn as WindowTreeNode;
            if (htnm != null)
            {
                if (htnm.WindowInfo.IsWindow)
                {
                    IWindowInfo window = htnm.WindowInfo.Window;
                    // Clipboard.SetText throws on a null or empty string, so untitled windows are
                    // skipped.
                    if (!string.IsNullOrEmpty(window.WindowTitle))
                        Clipboard.SetText(window.WindowTitle, TextDataFormat.UnicodeText);
                }
            }
        }

    }
}
