/*
 * Shows a tree of navigation nodes with a toolbar and a right-click menu, and passes every user
 * action on the tree to a ScenarioViewPresenter. The presenter is injected through the Presenter
 * property, which also links the presenter back to this view. OnLoad tells the presenter that the
 * view is ready, and the presenter then fills the tree through ClearScenarioTree and AddTaskNode.
 * Toolbar and menu clicks reach one switch keyed by tool key. Tree events pass the NodeContext of
 * the affected node to the presenter, and the selection colour changes as focus enters or leaves
 * the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using Infragistics.Practices.CompositeUI.WinForms;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    /// <summary>
    /// Представление окна 'Задачи'
    /// </summary>
    public class ScenarioView : UserControl, ISmartPartInfoProvider
    {

        #region - Поля -

        /// <summary>
        /// Cache for GetSmartPartInfo; once it is created, the same instance is returned for every
        /// later request, whatever type is asked for.
        /// </summary>
        private UltraExplorerBarSmartPartInfo _spi;

        /// <summary>
        /// Handlers use this without a null check, so the presenter must be assigned before OnLoad
        /// and before any tree or toolbar event fires.
        /// </summary>
        private ScenarioViewPresenter _presenter;

        #endregion

        #region - Скомпилированные методы -

        #region DisposeComponents

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The components container owns contextMenuManager, because the manager is constructed
        /// with this.components; disposing the container releases the manager too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion DisposeComponents

        #region InitializeComponent

        /// <summary>
        /// The tools that carry captions, images and initial visibility (btnRefresh1 and the
        /// others) are registered in contextMenuManager.Tools. The same-keyed tools placed in
        /// ScenarioTools and ScenarioViewMenu share those settings by key. btnRemoveFavorite and
        /// btnSearch start hidden, and btnRemoveFavorite is not in the popup menu. The tree's
        /// right-click menu is bound by the key "ScenarioViewMenu".
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override scenarioTree_Override = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ScenarioTools = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ScenarioTools");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnOpen = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRefresh = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnAddFavorite = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAddFavorite");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRemoveFavorite = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRemoveFavorite");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnCopyPath = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopyPath");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnSearch = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearch");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRefresh1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnAddFavorite1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAddFavorite");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRemoveFavorite1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRemoveFavorite");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnCopyPath1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopyPath");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnOpen1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnOpen");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btnSearch1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearch");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ScenarioViewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ScenarioViewMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnOpen2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnRefresh2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnAddFavorite2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAddFavorite");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnCopyPath2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopyPath");
            Infragistics.Win.UltraWinToolbars.ButtonTool btnSearch2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearch");
            this.scenarioTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.toolbarContainer = new Infragistics.Win.Misc.UltraPanel();
            this._ClientArea_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.contextMenuManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._ClientArea_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ClientArea_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ClientArea_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)this.scenarioTree).BeginInit();
            this.toolbarContainer.ClientArea.SuspendLayout();
            this.toolbarContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuManager)).BeginInit();
            this.SuspendLayout();
            // 
            // scenarioTree
            // 
            this.scenarioTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scenarioTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.contextMenuManager.SetContextMenuUltra(this.scenarioTree, "ScenarioViewMenu");
            this.scenarioTree.HideSelection = false;
            this.scenarioTree.IncludeCollapsedDescendantsOnRangeSelection = Infragistics.Win.DefaultableBoolean.True;
            this.scenarioTree.Location = new System.Drawing.Point(0, 28);
            this.scenarioTree.Name = "scenarioTree";
            scenarioTree_Override.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.SelectNodeOnly;
            this.scenarioTree.Override = scenarioTree_Override;
            this.scenarioTree.Size = new System.Drawing.Size(252, 453);
            this.scenarioTree.TabIndex = 12;
            this.scenarioTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.scenarioTree_AfterSelect);
            this.scenarioTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.scenarioTree_MouseClick);
            this.scenarioTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scenarioTree_KeyDown);
            this.scenarioTree.MouseDoubleClick += new MouseEventHandler(scenarioTree_MouseDoubleClick);
            this.scenarioTree.Leave += new EventHandler(this.ScenarioView_Leave);
            this.scenarioTree.AfterActivate += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.scenarioTree_AfterActivate);
            // 
            // toolbarContainer
            // 
            this.toolbarContainer.AutoSize = true;
            // 
            // toolbarContainer.ClientArea
            // 
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_Left);
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_Right);
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_Top);
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_Bottom);
            this.toolbarContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarContainer.Location = new System.Drawing.Point(0, 0);
            this.toolbarContainer.Name = "toolbarContainer";
            this.toolbarContainer.Size = new System.Drawing.Size(252, 28);
            this.toolbarContainer.TabIndex = 17;
            // 
            // _ClientArea_Toolbars_Dock_Area_Left
            // 
            this._ClientArea_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ClientArea_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ClientArea_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._ClientArea_Toolbars_Dock_Area_Left.Name = "_ClientArea_Toolbars_Dock_Area_Left";
            this._ClientArea_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 0);
            this._ClientArea_Toolbars_Dock_Area_Left.ToolbarsManager = this.contextMenuManager;
            // 
            // contextMenuManager
            // 
            this.contextMenuManager.DesignerFlags = 1;
            this.contextMenuManager.DockWithinContainer = this.toolbarContainer.ClientArea;
            this.contextMenuManager.LockToolbars = true;
            this.contextMenuManager.MiniToolbar.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            this.contextMenuManager.MiniToolbar.ToolRowCount = 1;
            this.contextMenuManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.contextMenuManager.ShowFullMenusDelay = 500;
            this.contextMenuManager.ShowQuickCustomizeButton = false;
            this.contextMenuManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ScenarioTools.DockedColumn = 0;
            ScenarioTools.DockedRow = 0;
            ScenarioTools.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnOpen,
            btnRefresh,
            btnAddFavorite,
            btnRemoveFavorite,
            btnCopyPath,
            btnSearch});
            ScenarioTools.Text = "Инструменты окна Задачи";
            this.contextMenuManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ScenarioTools});
            appearance1.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.imgRefresh;
            btnRefresh1.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            btnRefresh1.SharedPropsInternal.Caption = "Обновить";
            appearance2.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.imgAddFavorite;
            btnAddFavorite1.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            btnAddFavorite1.SharedPropsInternal.Caption = "Добавить в избранное";
            appearance3.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.imgRemoveFavorite;
            btnRemoveFavorite1.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            btnRemoveFavorite1.SharedPropsInternal.Caption = "Удалить из избранного";
            btnRemoveFavorite1.SharedPropsInternal.Visible = false;
            appearance4.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.imgCopy;
            btnCopyPath1.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            btnCopyPath1.SharedPropsInternal.Caption = "Скопировать путь узла дерева";
            btnCopyPath1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance5.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.folder_open;
            btnOpen1.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            btnOpen1.SharedPropsInternal.Caption = "Открыть";
            appearance6.Image = global::CommonComponents.Uc.Infrastructure.Layout.Properties.Resources.find;
            btnSearch1.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            btnSearch1.SharedPropsInternal.Caption = "Поиск";
            btnSearch1.SharedPropsInternal.Visible = false;
            ScenarioViewMenu.SharedPropsInternal.Caption = "ScenarioViewMenu";
            ScenarioViewMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnOpen2,
            btnRefresh2,
            btnAddFavorite2,
            btnCopyPath2,
            btnSearch2});
            this.contextMenuManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btnRefresh1,
            btnAddFavorite1,
            btnRemoveFavorite1,
            btnCopyPath1,
            btnOpen1,
            btnSearch1,
            ScenarioViewMenu});
            this.contextMenuManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.contextMenuManager_ToolClick);
            // 
            // _ClientArea_Toolbars_Dock_Area_Right
            // 
            this._ClientArea_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ClientArea_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ClientArea_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(252, 28);
            this._ClientArea_Toolbars_Dock_Area_Right.Name = "_ClientArea_Toolbars_Dock_Area_Right";
            this._ClientArea_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 0);
            this._ClientArea_Toolbars_Dock_Area_Right.ToolbarsManager = this.contextMenuManager;
            // 
            // _ClientArea_Toolbars_Dock_Area_Top
            // 
            this._ClientArea_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ClientArea_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ClientArea_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._ClientArea_Toolbars_Dock_Area_Top.Name = "_ClientArea_Toolbars_Dock_Area_Top";
            this._ClientArea_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(252, 28);
            this._ClientArea_Toolbars_Dock_Area_Top.ToolbarsManager = this.contextMenuManager;
            // 
            // _ClientArea_Toolbars_Dock_Area_Bottom
            // 
            this._ClientArea_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ClientArea_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ClientArea_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 28);
            this._ClientArea_Toolbars_Dock_Area_Bottom.Name = "_ClientArea_Toolbars_Dock_Area_Bottom";
            this._ClientArea_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(252, 0);
            this._ClientArea_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.contextMenuManager;
            // 
            // ScenarioView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolbarContainer);
            this.Controls.Add(this.scenarioTree);
            this.Name = "ScenarioView";
            this.Size = new System.Drawing.Size(252, 481);
            this.Enter += new EventHandler(ScenarioView_Enter);
            ((System.ComponentModel.ISupportInitialize)(this.scenarioTree)).EndInit();
            this.toolbarContainer.ClientArea.ResumeLayout(false);
            this.toolbarContainer.ResumeLayout(false);
            this.toolbarContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion InitializeComponent

        #region Controls

        /// <summary>
        /// This field is internal rather than private, so other types in the assembly can reach the
        /// tree.
        /// </summary>
        internal UltraTree scenarioTree;
        private UltraPanel toolbarContainer;
        private UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Left;
        /// <summary>
        /// This manager owns both the docked ScenarioTools toolbar and the ScenarioViewMenu popup;
        /// its ToolClick event is where every command enters.
        /// </summary>
        private UltraToolbarsManager contextMenuManager;
        private UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Bottom;

        #endregion Controls

        #endregion - Скомпилированые методы -

        #region - Методы -

        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ScenarioView()
            : base()
        {
            // scenarioTree is created inside InitializeComponent, so the GotFocus subscription on
            // the next line must come after this call.
            InitializeComponent();
            this.scenarioTree.GotFocus += new EventHandler(scenarioTree_GotFocus);
        }

        #endregion

        #region Создание Presenter

        /// <summary>
        /// Создание Presenter
        /// </summary>
        [CreateNew]
        public ScenarioViewPresenter Presenter
        {
            get { return _presenter; }
            // ObjectBuilder fills this property because of [CreateNew]; assigning null throws at
            // the back-link, because the setter dereferences the value.
            set
            {
                _presenter = value;
                // Связываем с Presenter
                _presenter.ScenarioView = this;
            }
        }

        #endregion

        #region Обновление списка заданий

        /// <summary>
        /// Обновление списка заданий
        /// </summary>
        private void RefreshTaskList()
        {
            // The tree is not touched here; reloading it is left to the presenter.
            _presenter.BeginRefresh();
        }

        #endregion Обновление списка заданий

        #region Очистка дерева заданий

        internal void ClearScenarioTree()
        {
            // Removes all nodes, including the children of each root, before the presenter adds
            // roots again.
            this.scenarioTree.Nodes.Clear();
        }

        #endregion

        #region Добавить в избранное

        /// <summary>
        /// Обработка команды 'Добавить в избранное'
        /// </summary>
        private void AddFavorite()
        {
            // Each selected node is cast to NavigationTreeNode, so any other node type in the
            // selection throws InvalidCastException. Whether the favourite is really added is
            // decided by the presenter.
            foreach (var node in this.scenarioTree.SelectedNodes)
            {
                this._presenter.TryAddFavorite(((NavigationTreeNode)node).NodeContext);
            }

        }

        #endregion Добавить в избранное

        #region Удалить из избранного
        /// <summary>
        /// Обработка команды 'Удалить из избранного'
        /// </summary>
        private void RemoveFavorite()
        {
            foreach (var node in this.scenarioTree.SelectedNodes)
            {
                // The same flag value of false is passed for every selected node.
                this._presenter.TryRemoveFavorite(((NavigationTreeNode)node).NodeContext, false);
            }
        }

        #endregion Удалить из избранного

        #region OnLoad

        /// <summary>
        /// OnLoad - событие загрузки элементов управления
        /// на контейнер
        /// </summary>
        /// <param name="e">Аргументы</param>
        protected override void OnLoad(EventArgs e)
        {
            // Сообщаем презентеру, что представление готово
            this._presenter.OnScenarioViewReady();

            //Дополнительные действия перед загрузкой
            base.OnLoad(e);
        }
 
        #endregion

        #region Добавление корневого узла в дерево

        /// <summary>
        /// Добавляет в дерево новую корневую вершину
        /// </summary>
        /// <param name="rootNodeContext">Корневой узел в дереве навигации</param>
        /// <param name="instanceProvider">Представление подсистемы</param>
        /// <param name="connectionContext">Контекст соединения</param>
        internal void AddTaskNode(NavigationNodeContext rootNodeContext,
                                    ISubsystemInstanceProvider instanceProvider,
                                    IDataContext connectionContext)
        {
            // Replaces a node for the same context in its current parent collection, or appends a
            // new root. For example, if the context already sits under parent P, the old node
            // leaves P.Nodes and the rebuilt node joins P.Nodes; with no match it goes into
            // scenarioTree.Nodes.
            var nodes = this.scenarioTree.Nodes;

            // The lookup is skipped on an empty tree, so the first root always lands in
            // scenarioTree.Nodes.
            if (this.scenarioTree.Nodes.Count > 0)
            {
                var rootNavigationNode = ScenarioViewPresenter.GetNavigationNodeContextOwner(
                    this.scenarioTree,
                    rootNodeContext);

                if (rootNavigationNode != null)
                {
                    nodes = rootNavigationNode.IsRootLevelNode ? this.scenarioTree.Nodes : rootNavigationNode.Parent.Nodes;
                    nodes.Remove(rootNavigationNode);
                }
            }

            // If the context is invisible, MakeTreeNode returns null; the old node has already
            // been removed by then, so it simply disappears from the tree.
            var node = this.MakeTreeNode(rootNodeContext, instanceProvider, connectionContext);
            if (node != null)
            {
                this._presenter.DrawNode(instanceProvider, connectionContext, node);
                node.AddToCollection(nodes);
            }
        }

        #endregion Добавление корневого узла в дерево

        #region Построение вершины дерева

        /// <summary>
        /// Построение вершины дерева
        /// </summary>
        /// <param name="nodeContext">Контекст узла</param>
        /// <param name="instanceProvider">Представление подсистемы</param>
        /// <param name="connectionContext">Контекст соединения</param>
        private NavigationTreeNode MakeTreeNode(NavigationNodeContext nodeContext,
                                                ISubsystemInstanceProvider instanceProvider,
                                                IDataContext connectionContext)
        {
            // Building is recursive, and an invisible context cuts off its whole subtree. For
            // example, a root with children A (hidden, holding A1) and B yields only the root and
            // B.
            if (!nodeContext.IsVisible) return null;

            var node = new NavigationTreeNode(nodeContext, instanceProvider);
            this._presenter.DrawNode(instanceProvider, connectionContext, node);

            // A null Nodes collection marks a leaf.
            if (nodeContext.Nodes != null)
                foreach (NavigationNodeContext nodeContext1 in nodeContext.Nodes)
                {
                    var childNode = this.MakeTreeNode(nodeContext1, instanceProvider, connectionContext);

                    if (childNode != null)
                        childNode.AddToCollection(node.Nodes);
                }

            return node;
        }

        #endregion Построение вершины дерева

        #region Действия при выборе узла дерева

        private void scenarioTree_AfterSelect(object sender, SelectEventArgs e)
        {
        }

        #endregion Действия при выборе узла дерева

        #region scenarioTree_GotFocus

        /// <summary>
        /// When focus returns to the tree, the first selected node is selected again in the
        /// presenter, so the presenter's current scenario follows the tree.
        /// </summary>
        void scenarioTree_GotFocus(object sender, EventArgs e)
        {
            if (this.scenarioTree.SelectedNodes.Count > 0)
                this._presenter.SelectScenario(((NavigationTreeNode)this.scenarioTree.SelectedNodes[0]).NodeContext);
        }

        #endregion

        #region scenarioTree_AfterActivate

        void scenarioTree_AfterActivate(object sender, NodeEventArgs e)
        {
            // e.TreeNode is cast to INavigationNode, so every activated node must implement it.
            this._presenter.SelectScenario(((INavigationNode)e.TreeNode).NodeContext);
        }

        #endregion

        #region scenarioTree_MouseDoubleClick

        void scenarioTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only the left button counts, and the node is taken from the click point.
            // Double-clicks on empty space give null and are ignored.
            if (e.Button != MouseButtons.Left) return;
            var node = this.scenarioTree.GetNodeFromPoint(new Point(e.X, e.Y));
            if (node != null)
                this._presenter.TryLaunchScenario(((NavigationTreeNode)node).NodeContext);

        
        }


        #endregion scenarioTree_MouseDoubleClick

        #region Облегчение представления (GetSmartPartInfo)

        /// <summary>
        /// Получения информации о компоненте
        /// </summary>
        /// <param name="smartPartInfoType">Тип</param>
        /// <returns> Тип информации о компоненте </returns>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Returns null while nothing is cached and the requested type cannot hold
            // UltraExplorerBarSmartPartInfo. The title and the "Gear16" image are set only once,
            // when the cache is created.
            if ((this._spi == null) && (smartPartInfoType.IsAssignableFrom(typeof(UltraExplorerBarSmartPartInfo))))
            {
                this._spi = new UltraExplorerBarSmartPartInfo();
                this._spi.Title = "Задачи";
                this._spi.Image = (Image)this._presenter.GetResource("Gear16");

            }
            return this._spi;
        }

        #endregion

        #region Обработка команд на панеле

        /// <summary>
        /// Обработка команд на панеле
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы</param>
        private void contextMenuManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Toolbar and menu tools share keys, so a command runs the same case from either
            // place. Other keys, such as the popup's own key, fall through and do nothing.
            switch (e.Tool.Key)
            {
                case "btnRefresh":
                    this.RefreshTaskList(); break;

                case "btnAddFavorite":
                    this.AddFavorite(); break;

                case "btnRemoveFavorite":
                    this.RemoveFavorite(); break;

                case "btnCopyPath":
                    this.CopyPath(); break;

                case "btnOpen":
                    this.Open(); break;

                case "btnSearch":
                    this.Search(); break;

            }
        }

        #endregion Обработка команд на панеле

        #region Обработка команды 'Открыть'

        /// <summary>
        /// Обработка команды 'Открыть'
        /// </summary>
        private void Open()
        {
            // Every selected node is launched, one presenter call each, in selection order.
            if (this.scenarioTree.SelectedNodes.Count == 0) return;
            foreach (var node in this.scenarioTree.SelectedNodes)
            {
                this._presenter.TryLaunchScenario(((INavigationNode)node).NodeContext);
            }
        }

        #endregion Обработка команды 'Открыть'

        #region Обработка команды 'Поиск'

        /// <summary>
        /// Обработка команды 'Поиск'
        /// </summary>
        private void Search()
        {
            this._presenter.Search();
        }

        #endregion Обработка команды 'Поиск'

        #region Обработка команды 'Скопировать путь'

        /// <summary>
        /// Обработка команды 'Скопировать путь'
        /// </summary>
        private void CopyPath()
        {
            if (this.scenarioTree.SelectedNodes.Count == 0) return;
            // Only the first selected node is used, even when several are selected.
            this._presenter.CopyPath(((INavigationNode)this.scenarioTree.SelectedNodes[0]).NodeContext);
        }

        #endregion Обработка команды 'Скопировать путь'

        #region MouseClick

        private void scenarioTree_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click opens the mini toolbar; the popup menu itself is attached separately
            // through SetContextMenuUltra.
            if (e.Button != MouseButtons.Right) return;

            this.contextMenuManager.MiniToolbar.Show();
        }

        #endregion MouseClick

        #region KeyDown

        private void scenarioTree_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are ignored when nothing is selected. Otherwise the presenter receives the tree
            // and the raw key arguments and reads the selection itself.
            if (this.scenarioTree.SelectedNodes.Count == 0) return;
            this._presenter.ProcessHotKey(this.scenarioTree, e);
        }

        #endregion KeyDown

        #endregion - Методы -

        #region - Делегаты -

        private void ScenarioView_Enter(object sender, EventArgs e)
        {
            // HideSelection is false, so the selection stays drawn without focus. Resetting the
            // colour on Enter restores the normal highlight.
            this.scenarioTree.Override.SelectedNodeAppearance.ResetBackColor();
        }

        private void ScenarioView_Leave(object sender, EventArgs e)
        {
            // When the tree loses focus, the selected nodes are drawn in ControlDark to show that
            // the tree is inactive.
            this.scenarioTree.Override.SelectedNodeAppearance.BackColor = SystemColors.ControlDark;
        }

        /// <summary>
        /// Делегат добавления корневой вершины в дерево
        /// </summary>
        /// <param name="rootNodeContext">Контекст корневой вершины</param>
        /// <param name="instance">Представление экземпляра подсистемы</param>
        /// <param name="connectionContext">Контекст соединения с БД</param>
        internal delegate void AddTaskRootNodeDelegate(NavigationNodeContext rootNodeContext, ISubsystemInstanceProvider instance,
                                                        IDataContext connectionContext);

        #endregion - Делегаты -
    }
}
