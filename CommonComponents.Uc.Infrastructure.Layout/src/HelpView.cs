/*
 * A WinForms user control shows a tree of navigation nodes with a toolbar and a context menu. It
 * passes selection, launching, favourites, refresh, path copying and search on to a
 * ScenarioViewPresenter. The presenter must be assigned through Presenter before the control
 * loads, because OnLoad, the handlers and GetSmartPartInfo all dereference it. The presenter fills
 * the tree through ClearHelpTree, AddHelpRootNode and AddHelpNode, and these build whole subtrees
 * through MakeTreeNode. The Enter and Leave handlers switch the colour of selected nodes so the
 * selection stays visible while focus is elsewhere.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Shared;
using Infragistics.Win.UltraWinTree;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Microsoft.Practices.CompositeUI.SmartParts;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    public class HelpView : UserControl , ISmartPartInfoProvider
    {

        #region Поля

        /// <summary>
        /// Cached smart part info, created on the first request whose type accepts
        /// UltraExplorerBarSmartPartInfo; until then GetSmartPartInfo returns null.
        /// </summary>
        private UltraExplorerBarSmartPartInfo _spi;
        /// <summary>
        /// Null until Presenter is set; nearly every method here dereferences it without a check.
        /// </summary>
        private ScenarioViewPresenter _presenter;

        private System.ComponentModel.IContainer components;
        internal UltraTree helpTree;
        private UltraPanel toolbarContainer;
        private UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Left;
        private UltraToolbarsManager tlbHelpToolbar;
        private UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Bottom;

        #endregion

        #region Конструктор

        public HelpView()
        {
            // helpTree only exists after InitializeComponent, so the GotFocus subscription below
            // must follow this call.
            InitializeComponent();

            // добавим обработчик события, не определенного для контрола
            helpTree.GotFocus += helpTree_GotFocus;
        }

        #endregion

        #region Свойства

        public ScenarioViewPresenter Presenter
        {
            get { return _presenter; }
            // Also gives the presenter a reference back to this view; assigning null throws on
            // that back-reference.
            set
            {
                _presenter = value;
                _presenter.HelpView = this;
            }
        }

        #endregion

        #region Методы

        private void RefreshHelpList()
        {
            _presenter.BeginRefresh();
        }

        internal void ClearHelpTree()
        {
            helpTree.Nodes.Clear();
        }

        /// <summary>
        /// Its parameter list matches both AddHelpRootNode and AddHelpNode, so one delegate type
        /// can target either method.
        /// </summary>
        internal delegate void AddHelpRootNodeDelegate(NavigationNodeContext rootNodeContext,
                                                       ISubsystemInstanceProvider instance, IDataContext connectionContext);

        private void AddFavorite()
        {
            // Every selected node is passed on, not just the first; each must be a
            // NavigationTreeNode or the cast throws.
            foreach (UltraTreeNode treeNode in helpTree.SelectedNodes)
            {
                _presenter.TryAddFavorite(((NavigationTreeNode)treeNode).NodeContext);
            }
        }

        private void RemoveFavorite()
        {
            foreach (UltraTreeNode treeNode in helpTree.SelectedNodes)
            {
                // The second argument is always false from this view.
                _presenter.TryRemoveFavorite(((NavigationTreeNode)treeNode).NodeContext, false);
            }
        }


        #endregion

        #region Защищенные виртуальные методы

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told the view is ready before base.OnLoad raises the Load event.
            _presenter.OnHelpViewReady();
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Методы-события

        //делегат необходим для вызова метода из другого потока. Необходимо, когда внутри обработчика события 
        //(выполняемого в оновном потоке) идёт обращение к подсистеме
        internal void AddHelpRootNode(NavigationNodeContext rootNodeContext,
                                      ISubsystemInstanceProvider instanceProvider, IDataContext connectionContext)
        {
            // MakeTreeNode draws each node before its children are attached; the root is then
            // drawn once more with its full subtree and added at the top level.
            NavigationTreeNode vertex = MakeTreeNode(rootNodeContext, instanceProvider, connectionContext);
            _presenter.DrawNode(instanceProvider, connectionContext, vertex);
            helpTree.Nodes.Add(vertex);
        }

        //делегат необходим для вызова метода из другого потока. Необходимо, когда внутри обработчика события 
        //(выполняемого в оновном потоке) идёт обращение к подсистеме
        internal void AddHelpNode(NavigationNodeContext rootNodeContext,
                                  ISubsystemInstanceProvider instanceProvider, IDataContext connectionContext)
        {

            // This defaults to the root collection, which is used when the tree is empty or no
            // existing node is found for the context.
            TreeNodesCollection parent = helpTree.Nodes;
            //если уже есть добавленные узлы, то надо найти родительский узел, куда встраивать новый узел
            if (helpTree.Nodes.Count > 0)
            {
                UltraTreeNode parentForTreeNode = ScenarioViewPresenter.GetNavigationNodeContextOwner(helpTree, rootNodeContext);
                //если нашли родительский узел, то удаляем из имеющейся коллекции свой узел и добавляем в коллекцию обновлённый
                if (parentForTreeNode != null)
                {
                    // The replacement goes into the same collection that held the found node,
                    // either the top level or the found node's parent's children.
                    parent = parentForTreeNode.IsRootLevelNode
                                 ? helpTree.Nodes
                                 : parentForTreeNode.Parent.Nodes;
                    parent.Remove(parentForTreeNode);//сначала удаляем свой узел, затем добавляем обновлённый с учётом новых родительских узлов
                }

            }

            NavigationTreeNode vertex = MakeTreeNode(rootNodeContext, instanceProvider, connectionContext);
            _presenter.DrawNode(instanceProvider, connectionContext, vertex);
            //уже после прорисовки, чтобы не перерисовывался родительский узел
            vertex.AddToCollection(parent);
        }

        /// <summary>
        /// Recursive and depth first: each node is created and drawn before its children are built
        /// and added; a null Nodes collection makes the node a leaf.
        /// </summary>
        private NavigationTreeNode MakeTreeNode(NavigationNodeContext nodeContext,
                                                ISubsystemInstanceProvider instanceProvider, IDataContext connectionContext)
        {
            NavigationTreeNode vertex = new NavigationTreeNode(nodeContext, instanceProvider);
            _presenter.DrawNode(instanceProvider, connectionContext, vertex);

            if (nodeContext.Nodes != null)
            {
                NavigationTreeNode childVertex;
                foreach (NavigationNodeContext childNode in nodeContext.Nodes)
                {
                    childVertex = MakeTreeNode(childNode, instanceProvider, connectionContext);
                    vertex.Nodes.Add(childVertex);
                }
            }
            return vertex;
        }

        //событие вызывается, когда на дерево перемещается фокус
        private void helpTree_GotFocus(object sender, EventArgs e)
        {
            //отображается информация о том, на какой узел навигации указывает узел дерева
            if (helpTree.SelectedNodes.Count > 0)
                _presenter.SelectScenario(((NavigationTreeNode)helpTree.SelectedNodes[0]).NodeContext);
        }

        //выполняется переход по узлу
        private void helpTree_AfterActivate(object sender, NodeEventArgs e)
        {
            // The activated node is read through INavigationNode rather than cast to
            // NavigationTreeNode.
            _presenter.SelectScenario(((INavigationNode)e.TreeNode).NodeContext);
        }

        //выполняется переход по узлу
        private void helpTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double click launches anything, and only when the pointer is over a
            // node; GetNodeFromPoint gives null over empty space.
            if (e.Button == MouseButtons.Left)
            {
                UltraTreeNode navigationMap =
                            helpTree.GetNodeFromPoint(new Point(e.X, e.Y));
                if (navigationMap != null)
                    _presenter.TryLaunchScenario(((NavigationTreeNode)navigationMap).NodeContext);
            }
        }

        #endregion

        #region Члены ISmartPartInfoProvider

        //неизменяемая информация SmartPart 
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The title and image are fixed, so the object is built once and returned on every
            // later call.
            if (_spi == null && smartPartInfoType.IsAssignableFrom(typeof(UltraExplorerBarSmartPartInfo)))
            {
                _spi = new UltraExplorerBarSmartPartInfo();
                _spi.Title = "Справка";
                // The icon comes from the presenter's resources under the key "Info16" and must be
                // an Image or the cast throws.
                _spi.Image = (Image)_presenter.GetResource("Info16");
            }
            return _spi;
        }

        #endregion

        #region Обработчики событий элементов управления

        //обработчики панели инструментов
        private void tlbHelpToolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The keys match the ButtonTool keys in InitializeComponent; toolbar buttons and
            // context menu items share keys, so this one handler serves both. Unknown keys are
            // ignored.
            switch (e.Tool.Key)
            {
                case "btnOpen":
                    // Only the first selected node is opened, even when several are selected.
                    if (helpTree.SelectedNodes.Count > 0)
                        _presenter.TryLaunchScenario(((NavigationTreeNode)helpTree.SelectedNodes[0]).NodeContext);
                    break;
                case "btnRefresh" :
                    RefreshHelpList();
                    break;
                case "btnAddFavorite":
                    AddFavorite();
                    break;
                case "btnRemoveFavorite":
                    RemoveFavorite();
                    break;
                case "btnCopyPath":
                    CopyPath();
                    break;
                case "btnSearch":
                    Search();
                    break;
            }
        }

        private void Search()
        {
            _presenter.Search();
        }

        private void CopyPath()
        {
            // Nothing is copied when no node is selected.
            if (helpTree.SelectedNodes.Count == 0)
                return;
            _presenter.CopyPath(((INavigationNode)helpTree.SelectedNodes[0]).NodeContext);

        }

        //браузер получает фокус
        private void HelpView_Enter(object sender, EventArgs e)
        {
            //восстановим цвет выделенных узлов
            helpTree.Override.SelectedNodeAppearance.ResetBackColor();

        }

        //браузер теряет фокус
        private void HelpView_Leave(object sender, EventArgs e)
        {
            //пометим цветом выделенные узлы
            helpTree.Override.SelectedNodeAppearance.BackColor = SystemColors.ControlDark;
        }

        #endregion

        #region Код конструктора компонентов

        /// <summary>
        /// Tools 1–6 place buttons on the toolbar and tools 13–16 fill the HelpViewMenu context
        /// menu on helpTree. Tools 7–12 give the tool collection the shared captions and images per
        /// key. The Remove favourite and Search buttons are created hidden. HideSelection is false
        /// so that the Leave handler's colour stays visible on selected nodes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            UltraToolbar ultraToolbar1 = new UltraToolbar("UltraToolbar1");
            ButtonTool buttonTool1 = new ButtonTool("btnOpen");
            ButtonTool buttonTool2 = new ButtonTool("btnRefresh");
            ButtonTool buttonTool3 = new ButtonTool("btnAddFavorite");
            ButtonTool buttonTool4 = new ButtonTool("btnRemoveFavorite");
            ButtonTool buttonTool5 = new ButtonTool("btnCopyPath");
            ButtonTool buttonTool6 = new ButtonTool("btnSearch");
            ButtonTool buttonTool7 = new ButtonTool("btnRefresh");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool8 = new ButtonTool("btnAddFavorite");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool9 = new ButtonTool("btnRemoveFavorite");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool10 = new ButtonTool("btnCopyPath");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool11 = new ButtonTool("btnOpen");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool12 = new ButtonTool("btnSearch");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            PopupMenuTool popupMenuTool1 = new PopupMenuTool("HelpViewMenu");
            ButtonTool buttonTool13 = new ButtonTool("btnOpen");
            ButtonTool buttonTool14 = new ButtonTool("btnRefresh");
            ButtonTool buttonTool15 = new ButtonTool("btnAddFavorite");
            ButtonTool buttonTool16 = new ButtonTool("btnSearch");
            this.helpTree = new UltraTree();
            this.toolbarContainer = new UltraPanel();
            this._ClientArea_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this.tlbHelpToolbar = new UltraToolbarsManager(this.components);
            this._ClientArea_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._ClientArea_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._ClientArea_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.helpTree)).BeginInit();
            this.toolbarContainer.ClientArea.SuspendLayout();
            this.toolbarContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlbHelpToolbar)).BeginInit();
            this.SuspendLayout();
            // 
            // helpTree
            // 
            this.helpTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTree.BorderStyle = UIElementBorderStyle.None;
            this.tlbHelpToolbar.SetContextMenuUltra(this.helpTree, "HelpViewMenu");
            this.helpTree.HideSelection = false;
            this.helpTree.Location = new Point(0, 28);
            this.helpTree.Name = "helpTree";
            this.helpTree.Size = new Size(216, 400);
            this.helpTree.TabIndex = 5;
            this.helpTree.MouseDoubleClick += new MouseEventHandler(this.helpTree_MouseDoubleClick);
            this.helpTree.AfterActivate += new AfterNodeChangedEventHandler(this.helpTree_AfterActivate);
            // 
            // toolbarContainer
            // 
            this.toolbarContainer.AutoSize = true;
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_Left);
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_Right);
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_Top);
            this.toolbarContainer.ClientArea.Controls.Add(this._ClientArea_Toolbars_Dock_Area_Bottom);
            this.toolbarContainer.Dock = DockStyle.Top;
            this.toolbarContainer.Location = new Point(0, 0);
            this.toolbarContainer.Name = "toolbarContainer";
            this.toolbarContainer.Size = new Size(216, 28);
            this.toolbarContainer.TabIndex = 18;
            // 
            // _ClientArea_Toolbars_Dock_Area_Left
            // 
            this._ClientArea_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
            this._ClientArea_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._ClientArea_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Left.Location = new Point(0, 28);
            this._ClientArea_Toolbars_Dock_Area_Left.Name = "_ClientArea_Toolbars_Dock_Area_Left";
            this._ClientArea_Toolbars_Dock_Area_Left.Size = new Size(0, 0);
            this._ClientArea_Toolbars_Dock_Area_Left.ToolbarsManager = this.tlbHelpToolbar;
            // 
            // tlbHelpToolbar
            // 
            this.tlbHelpToolbar.DesignerFlags = 1;
            this.tlbHelpToolbar.DockWithinContainer = this.toolbarContainer.ClientArea;
            this.tlbHelpToolbar.LockToolbars = true;
            this.tlbHelpToolbar.RuntimeCustomizationOptions = RuntimeCustomizationOptions.None;
            this.tlbHelpToolbar.ShowFullMenusDelay = 500;
            this.tlbHelpToolbar.ShowQuickCustomizeButton = false;
            this.tlbHelpToolbar.Style = ToolbarStyle.Office2007;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.NonInheritedTools.AddRange(new ToolBase[] {
                buttonTool1,
                buttonTool2,
                buttonTool3,
                buttonTool4,
                buttonTool5,
                buttonTool6});
            ultraToolbar1.Text = "Инструменты окна Помощь";
            this.tlbHelpToolbar.Toolbars.AddRange(new UltraToolbar[] {
                ultraToolbar1});
            appearance1.Image = Properties.Resources.imgRefresh;
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            buttonTool7.SharedPropsInternal.Caption = "Обновить";
            appearance2.Image = Properties.Resources.imgAddFavorite;
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool8.SharedPropsInternal.Caption = "Добавить в избранное";
            appearance3.Image = Properties.Resources.imgRemoveFavorite;
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool9.SharedPropsInternal.Caption = "Удалить из избранного";
            buttonTool9.SharedPropsInternal.Visible = false;
            appearance4.Image = Properties.Resources.imgCopy;
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool10.SharedPropsInternal.Caption = "Скопировать путь узла дерева";
            appearance5.Image = Properties.Resources.folder_open;
            buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool11.SharedPropsInternal.Caption = "Открыть";
            appearance6.Image = Properties.Resources.find;
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool12.SharedPropsInternal.Caption = "Поиск";
            buttonTool12.SharedPropsInternal.Visible = false;
            popupMenuTool1.SharedPropsInternal.Caption = "HelpViewMenu";
            popupMenuTool1.Tools.AddRange(new ToolBase[] {
                buttonTool13,
                buttonTool14,
                buttonTool15,
                buttonTool16});
            this.tlbHelpToolbar.Tools.AddRange(new ToolBase[] {
                buttonTool7,
                buttonTool8,
                buttonTool9,
                buttonTool10,
                buttonTool11,
                buttonTool12,
                popupMenuTool1});
            this.tlbHelpToolbar.ToolClick += new ToolClickEventHandler(this.tlbHelpToolbar_ToolClick);
            // 
            // _ClientArea_Toolbars_Dock_Area_Right
            // 
            this._ClientArea_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
            this._ClientArea_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._ClientArea_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Right.Location = new Point(216, 28);
            this._ClientArea_Toolbars_Dock_Area_Right.Name = "_ClientArea_Toolbars_Dock_Area_Right";
            this._ClientArea_Toolbars_Dock_Area_Right.Size = new Size(0, 0);
            this._ClientArea_Toolbars_Dock_Area_Right.ToolbarsManager = this.tlbHelpToolbar;
            // 
            // _ClientArea_Toolbars_Dock_Area_Top
            // 
            this._ClientArea_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
            this._ClientArea_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._ClientArea_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            this._ClientArea_Toolbars_Dock_Area_Top.Name = "_ClientArea_Toolbars_Dock_Area_Top";
            this._ClientArea_Toolbars_Dock_Area_Top.Size = new Size(216, 28);
            this._ClientArea_Toolbars_Dock_Area_Top.ToolbarsManager = this.tlbHelpToolbar;
            // 
            // _ClientArea_Toolbars_Dock_Area_Bottom
            // 
            this._ClientArea_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
            this._ClientArea_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._ClientArea_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Bottom.Location = new Point(0, 28);
            this._ClientArea_Toolbars_Dock_Area_Bottom.Name = "_ClientArea_Toolbars_Dock_Area_Bottom";
            this._ClientArea_Toolbars_Dock_Area_Bottom.Size = new Size(216, 0);
            this._ClientArea_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.tlbHelpToolbar;
            // 
            // HelpView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.toolbarContainer);
            this.Controls.Add(this.helpTree);
            this.Name = "HelpView";
            this.Size = new Size(216, 428);
            this.Leave += new EventHandler(this.HelpView_Leave);
            this.Enter += new EventHandler(this.HelpView_Enter);
            ((System.ComponentModel.ISupportInitialize)(this.helpTree)).EndInit();
            this.toolbarContainer.ClientArea.ResumeLayout(false);
            this.toolbarContainer.ResumeLayout(false);
            this.toolbarContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlbHelpToolbar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
