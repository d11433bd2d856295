/*
 * Shows a tree of navigation contexts in a WinForms panel and passes every user action on it to a
 * ScenarioViewPresenter. Each top-level entry is a FavoriteTreeNode whose visible descendants are
 * NavigationTreeNode objects, built recursively from NavigationNodeContext.Nodes and drawn through
 * the presenter. Internal methods add, remove, redraw and bulk-update those entries, and a redraw
 * always re-appends the root at the end of the list. Toolbar buttons and context-menu items share
 * tool keys and reach one ToolClick handler. Presenter must be assigned before the control loads
 * or any handler runs, because none of them checks it for null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Practices.CompositeUI.WinForms;

using CommonComponents.Uc.Infrastructure.Layout.Properties;
using CommonComponents.Uc.Infrastructure.Layout.UI;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Shared;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    /// <summary>
    /// Панель избранного
    /// </summary>
    public class FavoriteView : UserControl, ISmartPartInfoProvider
    {
        /// <summary>
        /// Cached explorer-bar header, built lazily by GetSmartPartInfo and then kept for the life
        /// of the control.
        /// </summary>
        private UltraExplorerBarSmartPartInfo _spi;
        /// <summary>
        /// Every event handler and tree-building method dereferences this without a null check.
        /// </summary>
        private ScenarioViewPresenter _presenter;

        /// <summary>
        /// Its signature matches AddFavoriteList, so an instance can wrap that method.
        /// </summary>
        internal delegate void AddFavoriteListDelegate(List<NavigationNodeContext> favorites, ISubsystemInstanceProvider instance, IDataContext connectionContext);

        public FavoriteView()
        {
            InitializeComponent();
            
            // Subscribed in code rather than in InitializeComponent. The other tree events are
            // wired there.
            favoriteTree.GotFocus += new EventHandler(favoriteTree_GotFocus);

            // Both editor results come back here. Each handler closes the note popups before doing
            // anything else.
            noteEditorPanel1.OkPressed += new EventHandler(noteEditorPanel1_OkPressed);
            noteEditorPanel1.CancelPressed += new EventHandler(noteEditorPanel1_CancelPressed);
        }

        /// <summary>
        /// Связанный презентер
        /// </summary>
        public ScenarioViewPresenter Presenter 
        {
            get { return _presenter; }
            set 
            { 
                _presenter = value;
                // Links the presenter back to this view. Assigning null throws here.
                _presenter.FavoriteView = this;
            }
        }

        #region Обновление и добавление узлов в дерево

        private void RefreshFavorites()
        {
            // The tree is neither cleared nor rebuilt here. The presenter alone decides how the
            // refresh proceeds.
            _presenter.BeginRefresh();            
        }

        internal void ClearFavoriteTree()
        {
            // Clearing the root collection also drops every nested node, because each subtree
            // hangs off its root.
            favoriteTree.Nodes.Clear();
        }

        private void RemoveFavorite()
        {
            List<FavoriteTreeNode> removedNodes = new List<FavoriteTreeNode>();

            foreach (NavigationTreeNode node in favoriteTree.SelectedNodes)
            {
                // Only top-level favourites are built as FavoriteTreeNode. Selected nested nodes
                // are skipped: they are neither removed nor passed to the presenter.
                if (node is FavoriteTreeNode)
                {
                    removedNodes.Add((FavoriteTreeNode)node);

                    // The presenter is told about each context before any node leaves the tree, so
                    // it still sees the nodes in place.
                    _presenter.TryRemoveFavorite(((FavoriteTreeNode)node).NodeContext, true);
                }
            }

            // Nodes are removed only after the loop, so the selected-nodes collection is not
            // changed while it is being enumerated.
            foreach (FavoriteTreeNode node in removedNodes)
                node.Remove();
        }

        /// <summary>
        /// Добавляет узел контекста в избранное
        /// </summary>
        internal void AddFavorite(NavigationNodeContext nodeContext, ISubsystemInstanceProvider instanceProvider, IDataContext connectionContext)
        {
            // The node is built with its whole visible subtree first. DrawNode then runs on the
            // root a second time, after MakeFavoriteTreeNode has already drawn it.
            FavoriteTreeNode node = MakeFavoriteTreeNode(nodeContext, instanceProvider, connectionContext);

            _presenter.DrawNode(instanceProvider, connectionContext, node);

            // Appended after the existing roots. A root that is redrawn through this method
            // therefore moves to the bottom of the list.
            node.AddToCollection(favoriteTree.Nodes);
        }

        /// <summary>
        /// Перерисовывает узел дерева избранного.
        /// </summary>
        /// <param name="nodeContext">Новый контекст, который должен отобразиться</param>
        internal void RerdrawFavoriteNode(NavigationNodeContext nodeContext, ISubsystemInstanceProvider instanceProvider, IDataContext connectionContext)
        {
            // The owner is looked up in favoriteTree and its root collection only is asked to
            // remove it.
            UltraTreeNode existingNode = ScenarioViewPresenter.GetNavigationNodeContextOwner(favoriteTree, nodeContext, true);
            favoriteTree.Nodes.Remove(existingNode);
       
            // The rebuilt node is appended at the end, not put back in its former position.
            AddFavorite(nodeContext, instanceProvider, connectionContext);
        }

        /// <summary>
        /// existingNode must not be null, because IsRootLevelNode is read from it before anything
        /// else.
        /// </summary>
        internal void RerdrawFavoriteRootNode(UltraTreeNode existingNode, NavigationNodeContext nodeContext, ISubsystemInstanceProvider instanceProvider, IDataContext connectionContext)
        {
            // Nested nodes are replaced through RedrawAllTaskNodes, not here.
            if (!existingNode.IsRootLevelNode)
                throw new ArgumentException("existingNode должен быть корневым");

            favoriteTree.Nodes.Remove(existingNode);
            
            AddFavorite(nodeContext, instanceProvider, connectionContext);
        }

        internal void RemoveFavorite(NavigationNodeContext nodeContext)
        {
            // The loop variable is typed FavoriteTreeNode, so every root must be one. AddFavorite
            // only ever adds that type.
            foreach (FavoriteTreeNode node in favoriteTree.Nodes)
            {
                // Contexts are matched with ==, not by NodeId as RedrawAllTaskNodes does.
                if (node.NodeContext == nodeContext)
                {
                    // The break must follow Remove at once, so the enumeration of the collection
                    // just changed does not continue. Only the first root holding this context is
                    // removed.
                    node.Remove();
                    break;
                }
            }
        }

        /// <summary>
        /// Example: for nodes [A, B], where A has FavoriteInfo and is already a root and B has
        /// none, A's root is rebuilt and moved to the end and B's root is removed. Afterwards every
        /// nested node whose NodeId equals A's is rebuilt from A.
        /// </summary>
        internal void UpdateFavorites(List<NavigationNodeContext> nodes, ISubsystemInstanceProvider instance, IDataContext connectionContext)
        {
            if (nodes == null) throw new ArgumentNullException("nodes");
            // An empty list is rejected because nodes[0] is read after the loop.
            if (nodes.Count == 0) throw new ArgumentException("Коллекция узлов для обновления nodes пустая");

            // The contexts are handled in list order, so a context that appears twice is processed
            // twice.
            foreach (NavigationNodeContext nodeContext in nodes)
            {
                // Если узел необходимо удалить
                if (nodeContext.FavoriteInfo == null)
                {
                    foreach (UltraTreeNode node in favoriteTree.Nodes)
                    {
                        if (((INavigationNode)node).NodeContext == nodeContext)
                        {
                            // The break right after Remove stops enumerating the collection that
                            // has just changed.
                            node.Remove();
                            break;
                        }
                    }
                }
                else
                {
                    // Пытаемся перерисовать корневой узел 
                    bool matchePerformed = true;
                    foreach (UltraTreeNode node in favoriteTree.Nodes)
                    {
                        if (((INavigationNode)node).NodeContext == nodeContext)
                        {
                            // The root is removed and re-added inside this call, so the loop must
                            // stop before it enumerates the changed collection.
                            RerdrawFavoriteRootNode(node, nodeContext, instance, connectionContext);
                            // Clearing the flag stops a second root for the same context from
                            // being appended below.
                            matchePerformed = false;
                            break;
                        }
                    }

                    // Иначе добавляем его в дерево
                    if (matchePerformed) AddFavorite(nodeContext, instance, connectionContext);
                }
            }

            // Пытаемся перерисовать все вложенные вхождения данного узла
            NavigationNodeContext firstNode = nodes[0];
            {
                // Nested occurrences are matched by NodeId against the first context in nodes
                // only. Root nodes are skipped inside RedrawAllTaskNodes, because the loop above
                // has already handled them.
                foreach (UltraTreeNode favoriteNode in favoriteTree.Nodes)
                {
                    // Enumerating the live root collection is possible here because
                    // RedrawAllTaskNodes never replaces a root-level node.
                    RedrawAllTaskNodes(favoriteNode, firstNode, instance, connectionContext);
                }
            }
        }

        /// <summary>
        /// Walks the subtree depth first and replaces every non-root node whose NodeId equals that
        /// of newNodeContext with a freshly built node.
        /// </summary>
        private void RedrawAllTaskNodes(UltraTreeNode favoriteNode, NavigationNodeContext newNodeContext, ISubsystemInstanceProvider instance, IDataContext connectionContext)
        {
            // Если дочерний узел соответствует проверяемоему узлу
            if (((INavigationNode)favoriteNode).NodeContext.NodeId == newNodeContext.NodeId && !favoriteNode.IsRootLevelNode)
            {
                // Taken before the removal so the replacement goes into the same parent
                // collection.
                TreeNodesCollection parentNodeCollection = favoriteNode.Parent.Nodes;

                // The old node and its whole subtree leave the parent before the new subtree is
                // built.
                parentNodeCollection.Remove(favoriteNode);

                // MakeNavigationTreeNode already draws the new node, so the DrawNode call below
                // draws it a second time.
                NavigationTreeNode node = MakeNavigationTreeNode(newNodeContext, instance, connectionContext);
                _presenter.DrawNode(instance, connectionContext, node);

                // The replacement goes to the end of its siblings, so their order can change.
                node.AddToCollection(parentNodeCollection);

                // The replacement already holds the children built from newNodeContext, so its
                // subtree is not searched further.
                return;
            }
            else
            {
                // The children are copied into a list first, because the recursive call may remove
                // or replace one of them in favoriteNode.Nodes while it is being walked.
                if (favoriteNode.Nodes.Count > 0)
                {
                    List<UltraTreeNode> children = new List<UltraTreeNode>();
                    foreach (UltraTreeNode child in favoriteNode.Nodes)
                        children.Add(child);

                    foreach (UltraTreeNode node in children)
                    {
                        RedrawAllTaskNodes(node, newNodeContext, instance, connectionContext);
                    }
                }
            }
        }

        #endregion

        #region Заполнение дерева

        /// <summary>
        /// The presenter is told before base.OnLoad, so Load subscribers run after it has been
        /// notified. Presenter must therefore be assigned before the control loads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Throws NullReferenceException if Presenter was never assigned.
            _presenter.OnFavoriteViewReady();

            base.OnLoad(e);
        }

        /// <summary>
        /// favorites must not be null. An empty list adds nothing, and otherwise the entries are
        /// appended in list order.
        /// </summary>
        internal void AddFavoriteList(List<NavigationNodeContext> favorites, ISubsystemInstanceProvider instance, IDataContext connectionContext)
        {
            foreach (NavigationNodeContext nodeContext in favorites)
            {
                AddFavorite(nodeContext, instance, connectionContext);
            }
        }

        /// <summary>
        /// The root is a FavoriteTreeNode and all descendants are NavigationTreeNode. A null Nodes
        /// means a leaf. An invisible child is skipped together with its whole subtree.
        /// </summary>
        private FavoriteTreeNode MakeFavoriteTreeNode(NavigationNodeContext nodeContext, ISubsystemInstanceProvider instanceProvider, IDataContext connectionContext)
        {
            // Only the root is created as FavoriteTreeNode. RemoveFavorite() depends on that type
            // to tell top-level entries from nested ones.
            FavoriteTreeNode newNode = new FavoriteTreeNode(nodeContext, instanceProvider);
            _presenter.DrawNode(instanceProvider, connectionContext, newNode);

            if (nodeContext.Nodes != null)
            {
                foreach (NavigationNodeContext child in nodeContext.Nodes)
                {
                    // An invisible child is not built, so none of its descendants appear either,
                    // even visible ones.
                    if (child.IsVisible)
                    {
                        NavigationTreeNode childNode = MakeNavigationTreeNode(child, instanceProvider, connectionContext);

                        childNode.AddToCollection(newNode.Nodes);
                    }
                }
            }

            return newNode;
        }

        /// <summary>
        /// Recurses once per visible level, so the depth of the call stack follows the depth of the
        /// context tree.
        /// </summary>
        private NavigationTreeNode MakeNavigationTreeNode(NavigationNodeContext nodeContext, ISubsystemInstanceProvider instanceProvider, IDataContext connectionContext)
        {
            NavigationTreeNode newNode = new NavigationTreeNode(nodeContext, instanceProvider);
            _presenter.DrawNode(instanceProvider, connectionContext, newNode);

            if (nodeContext.Nodes != null)
            {
                foreach (NavigationNodeContext child in nodeContext.Nodes)
                {
                    if (child.IsVisible)
                    {
                        NavigationTreeNode childNode = MakeNavigationTreeNode(child, instanceProvider, connectionContext);
                        childNode.AddToCollection(newNode.Nodes);
                    }
                }
            }

            return newNode;
        }

        #endregion

        #region События дерева

        /// <summary>
        /// When focus returns to the tree, the first selected node is selected again as the current
        /// scenario.
        /// </summary>
        private void favoriteTree_GotFocus(object sender, EventArgs e)
        {
            // The cast expects every selectable node to be a NavigationTreeNode. The roots pass as
            // well, since RemoveFavorite enumerates the selection as NavigationTreeNode and then
            // tests for FavoriteTreeNode.
            if (favoriteTree.SelectedNodes.Count > 0)
                _presenter.SelectScenario(((NavigationTreeNode) favoriteTree.SelectedNodes[0]).NodeContext);
        }

        private void favoriteTree_AfterActivate(object sender, NodeEventArgs e)
        {
            // A null node is skipped, so clearing the active node selects nothing in the
            // presenter.
            if (e.TreeNode != null)
            {
                _presenter.SelectScenario(((NavigationTreeNode)e.TreeNode).NodeContext);
            }
        }

        private void favoriteTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The mouse position is already in the tree's client coordinates, so it is passed
                // to the hit test unchanged.
                UltraTreeNode nodeUnderCursor = favoriteTree.GetNodeFromPoint(new Point(e.X, e.Y));
                if (nodeUnderCursor != null)
                {
                    // The parsed value is discarded. The constructor throws for a null key or a
                    // key that is not a GUID, so the launch below runs only for nodes whose key
                    // parses as a GUID.
                    new Guid(nodeUnderCursor.Key);
                    _presenter.TryLaunchScenario(((INavigationNode)nodeUnderCursor).NodeContext);
                }
            }
        }

        #endregion

        #region Тулбар

        /// <summary>
        /// These keys must match the tool keys created in InitializeComponent. Any other key,
        /// including btnAddNote, is ignored here; notes are added through the pccAddNote popup.
        /// </summary>
        private void tlbFavoriteToolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The same key arrives whether the tool was clicked on the toolbar or in the
            // FavoriteViewMenu context menu.
            switch (e.Tool.Key)
            {
                case "btnRefresh":
                    RefreshFavorites();
                    break;

                case "btnRemoveFavorite":
                    RemoveFavorite();
                    break;

                case "btnCopyPath":
                    CopyPath();
                    break;

                case "btnOpen":
                    Open();
                    break;

                case "btnRemoveNote":
                    RemoveNote();
                    break;

                case "btnSearchInTasks":
                    SearchInTasks();
                    break;

                case "btnSearch":
                    Search();
                    break;
            }
        }

        #endregion

        private void RemoveNote()
        {
            // Only the first selected node is used. An empty selection does nothing.
            if (favoriteTree.SelectedNodes.Count == 0) 
                return;

            NavigationNodeContext context = ((INavigationNode)favoriteTree.SelectedNodes[0]).NodeContext;

            _presenter.RemoveNote(context);
        }

        private void SearchInTasks()
        {
            if (favoriteTree.SelectedNodes.Count == 0) 
                return;

            // Casting to INavigationNode works for roots and for nested nodes alike.
            NavigationNodeContext context = ((INavigationNode)favoriteTree.SelectedNodes[0]).NodeContext;

            _presenter.SearchInTasks(context);
        }

        private void Search()
        {
            // Unlike the other actions, search needs no selection.
            _presenter.Search();
        }

        /// <summary>
        /// Every selected node is launched. Copy path, remove note and search in tasks act on the
        /// first selected node only.
        /// </summary>
        private void Open()
        {
            if (favoriteTree.SelectedNodes.Count == 0) return;

            // The nodes are launched in the order of the selection collection.
            foreach (UltraTreeNode node in favoriteTree.SelectedNodes)
            {
                _presenter.TryLaunchScenario(((INavigationNode)node).NodeContext);
            }
        }

        private void CopyPath()
        {
            if (favoriteTree.SelectedNodes.Count == 0) return;

            _presenter.CopyPath(((INavigationNode)favoriteTree.SelectedNodes[0]).NodeContext);
        }

        /// <summary>
        /// Hot keys are ignored when nothing is selected.
        /// </summary>
        private void favoriteTree_KeyDown(object sender, KeyEventArgs e)
        {
            if (favoriteTree.SelectedNodes.Count == 0) return;

            // The whole tree is passed, so the presenter reads the selection and key itself.
            _presenter.ProcessHotKey(favoriteTree, e);
        }

        #region Редактор атрибутов узлов

        /// <summary>
        /// Both popups are closed because the note editor can be opened from either the toolbar or
        /// the context menu.
        /// </summary>
        private void noteEditorPanel1_CancelPressed(object sender, EventArgs e)
        {
            ((PopupControlContainerTool)tlbFavoriteToolbar.Toolbars[0].Tools["pccAddNote"]).ClosePopup();
            ((PopupMenuTool)tlbFavoriteToolbar.Tools["FavoriteViewMenu"]).ClosePopup();

            // After this the editor has no node context until AfterSelect sets one again.
            noteEditorPanel1.ClearTreeNodeContext();
            noteEditorPanel1.ClearTreeNodeContext();
        }

        /// <summary>
        /// The popups are closed before the checks, so they close even when the note is not saved.
        /// On those early returns the editor keeps its node context.
        /// </summary>
        private void noteEditorPanel1_OkPressed(object sender, EventArgs e)
        {
            ((PopupControlContainerTool)tlbFavoriteToolbar.Toolbars[0].Tools["pccAddNote"]).ClosePopup();
            ((PopupMenuTool)tlbFavoriteToolbar.Tools["FavoriteViewMenu"]).ClosePopup();

            // The editor's own node context is not used here. The current tree selection decides
            // which node receives the note.
            if (favoriteTree.SelectedNodes.Count == 0)
                return;

            // Не даем выставлять примечания на листовые узлы
            if (!favoriteTree.SelectedNodes[0].IsRootLevelNode)
                return;

            // OkPressed must carry AddNoteEventArgs, or this cast throws. The note is stored
            // before the node is redrawn, so the redraw can show it.
            Presenter.AddNote(((INavigationNode)favoriteTree.SelectedNodes[0]).NodeContext, ((AddNoteEventArgs)e).Note);
            // AddNote runs first, so the node is redrawn only after the note is stored.
            Presenter.UpdateFavoriteNode(((INavigationNode)favoriteTree.SelectedNodes[0]).NodeContext);

            // Once the note is saved the editor is unbound. Another note needs a new selection,
            // because only favoriteTree_AfterSelect calls SetTreeNodeContext.
            noteEditorPanel1.ClearTreeNodeContext();
        }

        #endregion

        /// <summary>
        /// Всплывающая панель добавления нового примечания
        /// </summary>
        internal void AddNotePanelPopup()
        {

            ((PopupControlContainerTool)tlbFavoriteToolbar.Toolbars[0].Tools["pccAddNote"]).ShowPopup();
            ((PopupControlContainerTool)tlbFavoriteToolbar.Toolbars[0].Tools["pccAddNote"]).Control.Select();
        }

        /// <summary>
        /// Смена выделения
        /// </summary>
        private void favoriteTree_AfterSelect(object sender, SelectEventArgs e)
        {
            // Only the first new selection decides this. Notes are allowed on top-level nodes
            // only, which matches the check in noteEditorPanel1_OkPressed.
            bool isEnable = e.NewSelections.Count > 0 && e.NewSelections[0].IsRootLevelNode;
            // SharedProps is shared by every instance of the tool with this key, so the
            // context-menu items are enabled or disabled as well.
            tlbFavoriteToolbar.Toolbars[0].Tools["pccAddNote"].SharedProps.Enabled = isEnable;
            // Both tools are keyed in Toolbars[0], the only toolbar InitializeComponent adds.
            tlbFavoriteToolbar.Toolbars[0].Tools["btnRemoveNote"].SharedProps.Enabled = isEnable;

            // The editor is bound only when the note tools are enabled, so it never holds the
            // context of a nested node.
            if (isEnable)
                noteEditorPanel1.SetTreeNodeContext(((INavigationNode)e.NewSelections[0]).NodeContext);
            else
                noteEditorPanel1.ClearTreeNodeContext();
        }

        #region Заголовок ExplorerBar панели

        /// <summary>
        /// Built once, on the first request for a compatible type, and then returned for every
        /// later request whatever type is asked for. Before that, an incompatible type gets null.
        /// Presenter must be set before the first request.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Example: asking for typeof(UltraExplorerBarSmartPartInfo) or any type it can be
            // assigned to builds the header. Asking for an unrelated type first returns null,
            // because _spi is still null.
            if (_spi == null && smartPartInfoType.IsAssignableFrom(typeof(UltraExplorerBarSmartPartInfo)))
            {
                _spi = new UltraExplorerBarSmartPartInfo();
                _spi.Title = "Избранное";
                // The resource is cast to Image, so a resource of any other type throws here and
                // the header stays unbuilt.
                _spi.Image = (Image)_presenter.GetResource("Favorite16");
            }
            return _spi;
        }

        #endregion


        /// <summary>
        /// On entering the panel the selected node goes back to the default highlight.
        /// </summary>
        private void FavoriteView_Enter(object sender, EventArgs e)
        {
            // The reset brings back the default selected appearance that FavoriteView_Leave
            // replaced.
            favoriteTree.Override.SelectedNodeAppearance.ResetBackColor();
        }

        /// <summary>
        /// The selection stays visible while the panel has no focus, because HideSelection is
        /// false. It is shown in ControlDark to tell it apart from the focused state.
        /// </summary>
        private void FavoriteView_Leave(object sender, EventArgs e)
        {
            // The colour is written to the tree's Override, so it applies to every selected node
            // at once.
            favoriteTree.Override.SelectedNodeAppearance.BackColor = SystemColors.ControlDark;
        }

        #region Application Generated Code

        /// <summary>
        /// Owns the toolbars manager, which is created with this container and disposed through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Internal so that code in the same assembly can search it. RerdrawFavoriteNode passes it
        /// to ScenarioViewPresenter.GetNavigationNodeContextOwner.
        /// </summary>
        internal Infragistics.Win.UltraWinTree.UltraTree favoriteTree;
        /// <summary>
        /// Hosted in the pccAddNote popup through its ControlName. It is also added to this
        /// control's Controls.
        /// </summary>
        private NoteEditorPanel noteEditorPanel1;
        private Infragistics.Win.Misc.UltraPanel toolbarContainer;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_1_Left;
        /// <summary>
        /// Holds the toolbar, the tool definitions and the FavoriteViewMenu context menu. The
        /// handlers look tools up here by key.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager tlbFavoriteToolbar;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_1_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_1_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_1_Bottom;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the container's components are disposed here. Child controls are left to
            // base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnOpen = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRefresh = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRemoveFavorite = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRemoveFavorite");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnCopyPath = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopyPath");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnAddNote = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAddNote");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRemoveNote = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRemoveNote");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnSearchInTasks = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearchInTasks");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnOpen1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRefresh1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRemoveFavorite1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRemoveFavorite");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnCopyPath1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopyPath");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnSearch = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearch");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool pccAddNote = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("pccAddNote");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRemoveNote1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRemoveNote");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnSearchInTasks1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearchInTasks");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRefresh2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRemoveFavorite2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRemoveFavorite");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnCopyPath2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopyPath");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnOpen2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnOpen");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnAddNote1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAddNote");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRemoveNote2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRemoveNote");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnSearchInTasks2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearchInTasks");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnSearch1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearch");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraPopupMenuFavorite = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FavoriteViewMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnOpen3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRefresh3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRemoveFavorite3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRemoveFavorite");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnCopyPath3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopyPath");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnSearch2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearch");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool pccAddNote1 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("pccAddNote");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRemoveNote3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRemoveNote");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnSearchInTasks3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearchInTasks");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool pccAddNote2 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("pccAddNote");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraPopupMenuSaler = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddNoteMenu");
            Infragistics.Win.UltraWinTree.Override _override = new Infragistics.Win.UltraWinTree.Override();
            this.toolbarContainer = new Infragistics.Win.Misc.UltraPanel();
            this._ClientArea_Toolbars_Dock_Area_1_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.tlbFavoriteToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._ClientArea_Toolbars_Dock_Area_1_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ClientArea_Toolbars_Dock_Area_1_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ClientArea_Toolbars_Dock_Area_1_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.favoriteTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.noteEditorPanel1 = new CommonComponents.Uc.Infrastructure.Layout.NoteEditorPanel();
            this.toolbarContainer.ClientArea.SuspendLayout();
            this.toolbarContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlbFavoriteToolbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.favoriteTree)).BeginInit();
            this.SuspendLayout();
            // 
            // toolbarContainer
            // 
            this.toolbarContainer.AutoSize = true;
            // 
            // toolbarContainer.ClientArea
            // 
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_1_Left);
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_1_Right);
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_1_Top);
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_1_Bottom);
            this.toolbarContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarContainer.Location = new System.Drawing.Point(0, 0);
            this.toolbarContainer.Name = "toolbarContainer";
            this.toolbarContainer.Size = new System.Drawing.Size(301, 28);
            this.toolbarContainer.TabIndex = 18;
            // 
            // _ClientArea_Toolbars_Dock_Area_1_Left
            // 
            this._ClientArea_Toolbars_Dock_Area_1_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_1_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ClientArea_Toolbars_Dock_Area_1_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ClientArea_Toolbars_Dock_Area_1_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_1_Left.Location = new System.Drawing.Point(0, 28);
            this._ClientArea_Toolbars_Dock_Area_1_Left.Name = "_ClientArea_Toolbars_Dock_Area_1_Left";
            this._ClientArea_Toolbars_Dock_Area_1_Left.Size = new System.Drawing.Size(0, 0);
            this._ClientArea_Toolbars_Dock_Area_1_Left.ToolbarsManager = this.tlbFavoriteToolbar;
            // 
            // tlbFavoriteToolbar
            // 
            this.tlbFavoriteToolbar.DesignerFlags = 1;
            this.tlbFavoriteToolbar.DockWithinContainer = this.toolbarContainer.ClientArea;
            this.tlbFavoriteToolbar.LockToolbars = true;
            this.tlbFavoriteToolbar.MiniToolbar.AutoShow = Infragistics.Win.UltraWinToolbars.MiniToolbarAutoShow.Never;
            this.tlbFavoriteToolbar.MiniToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnOpen,
            btnRefresh,
            btnRemoveFavorite,
            btnCopyPath,
            btnAddNote,
            btnRemoveNote,
            btnSearchInTasks});
            this.tlbFavoriteToolbar.MiniToolbar.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            this.tlbFavoriteToolbar.MiniToolbar.ToolRowCount = 8;
            this.tlbFavoriteToolbar.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.tlbFavoriteToolbar.ShowFullMenusDelay = 500;
            this.tlbFavoriteToolbar.ShowQuickCustomizeButton = false;
            this.tlbFavoriteToolbar.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnOpen1,
            btnRefresh1,
            btnRemoveFavorite1,
            btnCopyPath1,
            btnSearch,
            pccAddNote,
            btnRemoveNote1,
            btnSearchInTasks1});
            ultraToolbar1.Text = "Инструменты окна Избранное";
            this.tlbFavoriteToolbar.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance1.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.imgRefresh;
            btnRefresh2.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            btnRefresh2.SharedPropsInternal.Caption = "Обновить";
            appearance2.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.imgRemoveFavorite;
            btnRemoveFavorite2.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            btnRemoveFavorite2.SharedPropsInternal.Caption = "Удалить из избранного";
            appearance3.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.imgCopy;
            btnCopyPath2.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            btnCopyPath2.SharedPropsInternal.Caption = "Скопировать путь узла дерева";
            appearance4.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.folder_open;
            btnOpen2.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            btnOpen2.SharedPropsInternal.Caption = "Открыть";
            appearance5.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.Note;
            btnAddNote1.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            btnAddNote1.SharedPropsInternal.Caption = "Добавить примечание";
            appearance6.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.NoteDel;
            btnRemoveNote2.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            btnRemoveNote2.SharedPropsInternal.Caption = "Удалить примечание";
            appearance7.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.imgGearView;
            btnSearchInTasks2.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            btnSearchInTasks2.SharedPropsInternal.Caption = "Найти в задачах";
            appearance8.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.find;
            btnSearch1.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            btnSearch1.SharedPropsInternal.Caption = "Поиск";
            btnSearch1.SharedPropsInternal.Visible = false;
            ultraPopupMenuFavorite.SharedPropsInternal.Caption = "FavoriteViewMenu";
            ultraPopupMenuFavorite.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnOpen3,
            btnRefresh3,
            btnRemoveFavorite3,
            btnCopyPath3,
            btnSearch2,
            pccAddNote1,
            btnRemoveNote3,
            btnSearchInTasks3});
            pccAddNote2.ControlName = "noteEditorPanel1";
            appearance9.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.Note;
            pccAddNote2.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            pccAddNote2.SharedPropsInternal.Caption = "Добавить примечание";
            this.tlbFavoriteToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnRefresh2,
            btnRemoveFavorite2,
            btnCopyPath2,
            btnOpen2,
            btnAddNote1,
            btnRemoveNote2,
            btnSearchInTasks2,
            btnSearch1,
            ultraPopupMenuFavorite,
            pccAddNote2,
            ultraPopupMenuSaler});
            this.tlbFavoriteToolbar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.tlbFavoriteToolbar_ToolClick);
            // 
            // _ClientArea_Toolbars_Dock_Area_1_Right
            // 
            this._ClientArea_Toolbars_Dock_Area_1_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_1_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ClientArea_Toolbars_Dock_Area_1_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ClientArea_Toolbars_Dock_Area_1_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_1_Right.Location = new System.Drawing.Point(301, 28);
            this._ClientArea_Toolbars_Dock_Area_1_Right.Name = "_ClientArea_Toolbars_Dock_Area_1_Right";
            this._ClientArea_Toolbars_Dock_Area_1_Right.Size = new System.Drawing.Size(0, 0);
            this._ClientArea_Toolbars_Dock_Area_1_Right.ToolbarsManager = this.tlbFavoriteToolbar;
            // 
            // _ClientArea_Toolbars_Dock_Area_1_Top
            // 
            this._ClientArea_Toolbars_Dock_Area_1_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_1_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ClientArea_Toolbars_Dock_Area_1_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ClientArea_Toolbars_Dock_Area_1_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_1_Top.Location = new System.Drawing.Point(0, 0);
            this._ClientArea_Toolbars_Dock_Area_1_Top.Name = "_ClientArea_Toolbars_Dock_Area_1_Top";
            this._ClientArea_Toolbars_Dock_Area_1_Top.Size = new System.Drawing.Size(301, 28);
            this._ClientArea_Toolbars_Dock_Area_1_Top.ToolbarsManager = this.tlbFavoriteToolbar;
            // 
            // _ClientArea_Toolbars_Dock_Area_1_Bottom
            // 
            this._ClientArea_Toolbars_Dock_Area_1_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_1_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ClientArea_Toolbars_Dock_Area_1_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ClientArea_Toolbars_Dock_Area_1_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_1_Bottom.Location = new System.Drawing.Point(0, 28);
            this._ClientArea_Toolbars_Dock_Area_1_Bottom.Name = "_ClientArea_Toolbars_Dock_Area_1_Bottom";
            this._ClientArea_Toolbars_Dock_Area_1_Bottom.Size = new System.Drawing.Size(301, 0);
            this._ClientArea_Toolbars_Dock_Area_1_Bottom.ToolbarsManager = this.tlbFavoriteToolbar;
            // 
            // favoriteTree
            // 
            this.favoriteTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.favoriteTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.tlbFavoriteToolbar.SetContextMenuUltra(this.favoriteTree, "FavoriteViewMenu");
            this.favoriteTree.HideSelection = false;
            this.favoriteTree.IncludeCollapsedDescendantsOnRangeSelection = Infragistics.Win.DefaultableBoolean.True;
            this.favoriteTree.Location = new System.Drawing.Point(0, 28);
            this.favoriteTree.Name = "favoriteTree";
            _override.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.SelectNodeOnly;
            this.favoriteTree.Override = _override;
            this.favoriteTree.Size = new System.Drawing.Size(301, 551);
            this.favoriteTree.TabIndex = 4;
            this.favoriteTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.favoriteTree_AfterSelect);
            this.favoriteTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.favoriteTree_KeyDown);
            this.favoriteTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.favoriteTree_MouseDoubleClick);
            this.favoriteTree.AfterActivate += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.favoriteTree_AfterActivate);
            // 
            // noteEditorPanel1
            // 
            this.noteEditorPanel1.Location = new System.Drawing.Point(43, 99);
            this.noteEditorPanel1.MaximumSize = new System.Drawing.Size(200, 150);
            this.noteEditorPanel1.MinimumSize = new System.Drawing.Size(200, 150);
            this.noteEditorPanel1.Name = "noteEditorPanel1";
            this.noteEditorPanel1.Size = new System.Drawing.Size(200, 150);
            this.noteEditorPanel1.TabIndex = 9;
            // 
            // FavoriteView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolbarContainer);
            this.Controls.Add(this.noteEditorPanel1);
            this.Controls.Add(this.favoriteTree);
            this.Name = "FavoriteView";
            this.Size = new System.Drawing.Size(301, 579);
            this.Leave += new System.EventHandler(this.FavoriteView_Leave);
            this.Enter += new System.EventHandler(this.FavoriteView_Enter);
            this.toolbarContainer.ClientArea.ResumeLayout(false);
            this.toolbarContainer.ResumeLayout(false);
            this.toolbarContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlbFavoriteToolbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.favoriteTree)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
