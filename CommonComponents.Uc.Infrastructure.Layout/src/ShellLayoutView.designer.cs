namespace CommonComponents.Uc.Infrastructure.Layout
{
    partial class ShellLayoutView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            this.zoneSplitter = new System.Windows.Forms.Splitter();
            this.ShellLayoutView_Fill_Panel = new System.Windows.Forms.Panel();
            this.findReplaceControl = new CommonComponents.Uc.Infrastructure.Layout.FindReplaceControl();
            this.taskWindowWorkspaceView1 = new CommonComponents.Uc.Infrastructure.Layout.TaskWindowWorkspaceView();
            this.taskpaneWorkspace = new Infragistics.Practices.CompositeUI.WinForms.UltraExplorerBarWorkspace();
            this._ShellLayoutView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolbarWorkspace = new Infragistics.Practices.CompositeUI.WinForms.UltraToolbarsManagerWorkspace(this.components);
            this._ShellLayoutView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ShellLayoutView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ShellLayoutView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.shellWindowTreeView = new CommonComponents.Uc.Infrastructure.Layout.WindowTreeView();
            this.ultraPopupControlContainer = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
            this.ShellLayoutView_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.taskpaneWorkspace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarWorkspace)).BeginInit();
            this.SuspendLayout();
            // 
            // zoneSplitter
            // 
            this.zoneSplitter.Location = new System.Drawing.Point(184, 0);
            this.zoneSplitter.Name = "zoneSplitter";
            this.zoneSplitter.Size = new System.Drawing.Size(4, 416);
            this.zoneSplitter.TabIndex = 20;
            this.zoneSplitter.TabStop = false;
            this.zoneSplitter.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.zoneSplitter_MouseDoubleClick);
            // 
            // ShellLayoutView_Fill_Panel
            // 
            this.ShellLayoutView_Fill_Panel.Controls.Add(this.findReplaceControl);
            this.ShellLayoutView_Fill_Panel.Controls.Add(this.taskWindowWorkspaceView1);
            this.ShellLayoutView_Fill_Panel.Controls.Add(this.zoneSplitter);
            this.ShellLayoutView_Fill_Panel.Controls.Add(this.taskpaneWorkspace);
            this.ShellLayoutView_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.ShellLayoutView_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShellLayoutView_Fill_Panel.Location = new System.Drawing.Point(0, 151);
            this.ShellLayoutView_Fill_Panel.Name = "ShellLayoutView_Fill_Panel";
            this.ShellLayoutView_Fill_Panel.Size = new System.Drawing.Size(806, 416);
            this.ShellLayoutView_Fill_Panel.TabIndex = 7;
            // 
            // findReplaceControl
            // 
            this.findReplaceControl.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.findReplaceControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.findReplaceControl.Location = new System.Drawing.Point(0, 0);
            this.findReplaceControl.Name = "findReplaceControl";
            this.findReplaceControl.Size = new System.Drawing.Size(359, 65);
            this.findReplaceControl.TabIndex = 22;
            this.findReplaceControl.Visible = false;
            // 
            // taskWindowWorkspaceView1
            // 
            this.taskWindowWorkspaceView1.AutoScroll = true;
            this.taskWindowWorkspaceView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.taskWindowWorkspaceView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskWindowWorkspaceView1.Location = new System.Drawing.Point(188, 0);
            this.taskWindowWorkspaceView1.Name = "taskWindowWorkspaceView1";
            this.taskWindowWorkspaceView1.Size = new System.Drawing.Size(618, 416);
            this.taskWindowWorkspaceView1.TabIndex = 21;
            // 
            // taskpaneWorkspace
            // 
            this.taskpaneWorkspace.AllowDrop = true;
            this.taskpaneWorkspace.AnimationEnabled = false;
            this.taskpaneWorkspace.Dock = System.Windows.Forms.DockStyle.Left;
            this.taskpaneWorkspace.GroupSettings.HeaderButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.taskpaneWorkspace.Location = new System.Drawing.Point(0, 0);
            this.taskpaneWorkspace.Name = "taskpaneWorkspace";
            this.taskpaneWorkspace.NavigationMaxGroupHeaders = 0;
            this.taskpaneWorkspace.NavigationPaneExpansionMode = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpansionMode.OnButtonClickOrSizing;
            this.taskpaneWorkspace.NavigationPaneExpansionThreshold = 50;
            this.taskpaneWorkspace.Size = new System.Drawing.Size(184, 416);
            this.taskpaneWorkspace.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.taskpaneWorkspace.TabIndex = 19;
            this.taskpaneWorkspace.UseLargeGroupHeaderImages = Infragistics.Win.DefaultableBoolean.False;
            this.taskpaneWorkspace.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.taskpaneWorkspace.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.Office2007;
            this.taskpaneWorkspace.GroupAdded += new Infragistics.Win.UltraWinExplorerBar.GroupAddedEventHandler(this.taskpaneWorkspace_GroupAdded);
            // 
            // _ShellLayoutView_Toolbars_Dock_Area_Top
            // 
            this._ShellLayoutView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ShellLayoutView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ShellLayoutView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ShellLayoutView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ShellLayoutView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._ShellLayoutView_Toolbars_Dock_Area_Top.Name = "_ShellLayoutView_Toolbars_Dock_Area_Top";
            this._ShellLayoutView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(806, 151);
            this._ShellLayoutView_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarWorkspace;
            // 
            // toolbarWorkspace
            // 
            this.toolbarWorkspace.DesignerFlags = 1;
            this.toolbarWorkspace.DockWithinContainer = this;
            this.toolbarWorkspace.HideToolbars = true;
            this.toolbarWorkspace.ImageSizeLarge = new System.Drawing.Size(24, 24);
            this.toolbarWorkspace.ImageSizeSmall = new System.Drawing.Size(14, 14);
            this.toolbarWorkspace.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolbarWorkspace.MdiMergeable = false;
            this.toolbarWorkspace.MiniToolbar.AutoShow = Infragistics.Win.UltraWinToolbars.MiniToolbarAutoShow.Enabled;
            this.toolbarWorkspace.Office2007UICompatibility = false;
            this.toolbarWorkspace.Ribbon.ApplicationMenu.KeyTip = "Ф";
            this.toolbarWorkspace.Ribbon.ApplicationMenu.ToolTipText = "Главное меню";
            this.toolbarWorkspace.Ribbon.Caption = "";
            this.toolbarWorkspace.Ribbon.GroupSettings.CanCollapse = Infragistics.Win.DefaultableBoolean.True;
            appearance29.FontData.SizeInPoints = 8F;
            this.toolbarWorkspace.Ribbon.GroupSettings.CaptionAppearance = appearance29;
            this.toolbarWorkspace.Ribbon.QuickAccessToolbar.Settings.PaddingBottom = -2;
            this.toolbarWorkspace.Ribbon.QuickAccessToolbar.Settings.PaddingTop = -2;
            this.toolbarWorkspace.Ribbon.TabItemToolbar.Settings.ToolSpacing = 7;
            this.toolbarWorkspace.Ribbon.Visible = true;
            this.toolbarWorkspace.ShowFullMenusDelay = 500;
            this.toolbarWorkspace.ShowShortcutsInToolTips = true;
            this.toolbarWorkspace.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            this.toolbarWorkspace.ToolbarSettings.PaddingBottom = -2;
            this.toolbarWorkspace.ToolbarSettings.PaddingTop = -2;
            this.toolbarWorkspace.ToolbarSettings.ToolSpacing = 0;
            this.toolbarWorkspace.ToolTipDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolTipDisplayStyle.Standard;
            this.toolbarWorkspace.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _ShellLayoutView_Toolbars_Dock_Area_Bottom
            // 
            this._ShellLayoutView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ShellLayoutView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ShellLayoutView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ShellLayoutView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ShellLayoutView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 567);
            this._ShellLayoutView_Toolbars_Dock_Area_Bottom.Name = "_ShellLayoutView_Toolbars_Dock_Area_Bottom";
            this._ShellLayoutView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(806, 0);
            this._ShellLayoutView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarWorkspace;
            // 
            // _ShellLayoutView_Toolbars_Dock_Area_Left
            // 
            this._ShellLayoutView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ShellLayoutView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ShellLayoutView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ShellLayoutView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ShellLayoutView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._ShellLayoutView_Toolbars_Dock_Area_Left.Name = "_ShellLayoutView_Toolbars_Dock_Area_Left";
            this._ShellLayoutView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 416);
            this._ShellLayoutView_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarWorkspace;
            // 
            // _ShellLayoutView_Toolbars_Dock_Area_Right
            // 
            this._ShellLayoutView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ShellLayoutView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ShellLayoutView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ShellLayoutView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ShellLayoutView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(806, 151);
            this._ShellLayoutView_Toolbars_Dock_Area_Right.Name = "_ShellLayoutView_Toolbars_Dock_Area_Right";
            this._ShellLayoutView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 416);
            this._ShellLayoutView_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarWorkspace;
            // 
            // shellWindowTreeView
            // 
            this.shellWindowTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.shellWindowTreeView.Location = new System.Drawing.Point(150, 249);
            this.shellWindowTreeView.Name = "shellWindowTreeView";
            this.shellWindowTreeView.Size = new System.Drawing.Size(669, 263);
            this.shellWindowTreeView.TabIndex = 12;
            this.shellWindowTreeView.Visible = false;
            // 
            // ultraPopupControlContainer
            // 
            this.ultraPopupControlContainer.PopupControl = this.shellWindowTreeView;
            // 
            // ShellLayoutView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ShellLayoutView_Fill_Panel);
            this.Controls.Add(this.shellWindowTreeView);
            this.Controls.Add(this._ShellLayoutView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._ShellLayoutView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._ShellLayoutView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._ShellLayoutView_Toolbars_Dock_Area_Bottom);
            this.Name = "ShellLayoutView";
            this.Size = new System.Drawing.Size(806, 567);
            this.ShellLayoutView_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.taskpaneWorkspace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarWorkspace)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Splitter zoneSplitter;
        private Infragistics.Practices.CompositeUI.WinForms.UltraExplorerBarWorkspace taskpaneWorkspace;
        private TaskWindowWorkspaceView taskWindowWorkspaceView1;
        private System.Windows.Forms.Panel ShellLayoutView_Fill_Panel;
        private WindowTreeView shellWindowTreeView;
        private Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer;
        private Infragistics.Practices.CompositeUI.WinForms.UltraToolbarsManagerWorkspace toolbarWorkspace;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ShellLayoutView_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ShellLayoutView_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ShellLayoutView_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ShellLayoutView_Toolbars_Dock_Area_Bottom;
        private FindReplaceControl findReplaceControl;

    }
}
