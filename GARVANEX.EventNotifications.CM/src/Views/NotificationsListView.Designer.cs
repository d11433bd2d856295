#pragma warning disable 1591

namespace GARVANEX.EventNotifications.CM.Views
{
    partial class NotificationsListView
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("clmnSender");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("clmnMessage");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tbNotifications");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnOpenSelectedNotifications");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnDeleteNotifications");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnOpenSelectedNotifications");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationsListView));
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnDeleteNotifications");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NotificationsListMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolOpenSelectedNotifications = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnOpenSelectedNotifications");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnDeleteNotifications");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            this.lvNotificationsList = new Infragistics.Win.UltraWinListView.UltraListView();
            this.toolbarContainer = new Infragistics.Win.Misc.UltraPanel();
            this._ClientArea_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.tlbNotificationListToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._ClientArea_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ClientArea_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ClientArea_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.lvNotificationsList)).BeginInit();
            this.toolbarContainer.ClientArea.SuspendLayout();
            this.toolbarContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlbNotificationListToolbar)).BeginInit();
            this.SuspendLayout();
            // 
            // lvNotificationsList
            // 
            this.lvNotificationsList.AccessibleRole = System.Windows.Forms.AccessibleRole.Border;
            this.lvNotificationsList.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            appearance1.BorderColor = System.Drawing.Color.Gray;
            this.lvNotificationsList.Appearance = appearance1;
            this.lvNotificationsList.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.tlbNotificationListToolbar.SetContextMenuUltra(this.lvNotificationsList, "NotificationsListMenu");
            // 
            // 
            // 
            this.lvNotificationsList.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance2.BorderColor = System.Drawing.Color.Silver;
            appearance2.BorderColor2 = System.Drawing.Color.Silver;
            appearance2.BorderColor3DBase = System.Drawing.Color.Silver;
            this.lvNotificationsList.ItemSettings.Appearance = appearance2;
            this.lvNotificationsList.Location = new System.Drawing.Point(0, 27);
            // 
            // 
            // 
            appearance3.ForeColor = System.Drawing.Color.DarkGray;
            this.lvNotificationsList.MainColumn.ItemAppearance = appearance3;
            this.lvNotificationsList.Name = "lvNotificationsList";
            this.lvNotificationsList.ShowGroups = false;
            this.lvNotificationsList.Size = new System.Drawing.Size(557, 576);
            ultraListViewSubItemColumn1.Key = "clmnSender";
            ultraListViewSubItemColumn1.VisiblePositionInTilesView = 1;
            ultraListViewSubItemColumn2.Key = "clmnMessage";
            appearance4.ForeColor = System.Drawing.Color.Silver;
            ultraListViewSubItemColumn2.SubItemAppearance = appearance4;
            ultraListViewSubItemColumn2.VisiblePositionInTilesView = 2;
            this.lvNotificationsList.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2});
            this.lvNotificationsList.TabIndex = 0;
            this.lvNotificationsList.Text = "lvNotificationsList";
            this.lvNotificationsList.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Tiles;
            this.lvNotificationsList.ViewSettingsList.ImageSize = new System.Drawing.Size(24, 24);
            this.lvNotificationsList.ViewSettingsList.MultiColumn = false;
            this.lvNotificationsList.ViewSettingsTiles.ImageSize = new System.Drawing.Size(1, 1);
            this.lvNotificationsList.ViewSettingsTiles.ItemSize = new System.Drawing.Size(135, 40);
            this.lvNotificationsList.ViewSettingsTiles.MaxLines = 3;
            this.lvNotificationsList.ViewSettingsTiles.SubItemsVisibleByDefault = true;
            this.lvNotificationsList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvNotificationsList_MouseDoubleClick);
            this.lvNotificationsList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvNotificationsList_MouseClick);
            this.lvNotificationsList.Resize += new System.EventHandler(this.lvNotificationsList_Resize);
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
            this.toolbarContainer.Size = new System.Drawing.Size(557, 27);
            this.toolbarContainer.TabIndex = 18;
            // 
            // _ClientArea_Toolbars_Dock_Area_Left
            // 
            this._ClientArea_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._ClientArea_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ClientArea_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._ClientArea_Toolbars_Dock_Area_Left.Name = "_ClientArea_Toolbars_Dock_Area_Left";
            this._ClientArea_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 0);
            this._ClientArea_Toolbars_Dock_Area_Left.ToolbarsManager = this.tlbNotificationListToolbar;
            // 
            // tlbNotificationListToolbar
            // 
            this.tlbNotificationListToolbar.DesignerFlags = 1;
            this.tlbNotificationListToolbar.DockWithinContainer = this.toolbarContainer.ClientArea;
            this.tlbNotificationListToolbar.LockToolbars = true;
            this.tlbNotificationListToolbar.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.tlbNotificationListToolbar.ShowQuickCustomizeButton = false;
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 0;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6,
            buttonTool7});
            ultraToolbar2.Text = "Инструменты окна Уведомления";
            this.tlbNotificationListToolbar.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar2});
            appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool8.SharedPropsInternal.Caption = "Открыть";
            buttonTool8.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool9.SharedPropsInternal.Caption = "Удалить";
            buttonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool10.SharedPropsInternal.Caption = "Обновить";
            popupMenuTool1.SharedPropsInternal.Caption = "NotificationsListMenu";
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolOpenSelectedNotifications,
            buttonTool1,
            buttonTool2});
            this.tlbNotificationListToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9,
            buttonTool10,
            popupMenuTool1});
            this.tlbNotificationListToolbar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.tlbNotificationListToolbar_ToolClick);
            // 
            // _ClientArea_Toolbars_Dock_Area_Right
            // 
            this._ClientArea_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._ClientArea_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ClientArea_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(557, 27);
            this._ClientArea_Toolbars_Dock_Area_Right.Name = "_ClientArea_Toolbars_Dock_Area_Right";
            this._ClientArea_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 0);
            this._ClientArea_Toolbars_Dock_Area_Right.ToolbarsManager = this.tlbNotificationListToolbar;
            // 
            // _ClientArea_Toolbars_Dock_Area_Top
            // 
            this._ClientArea_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._ClientArea_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ClientArea_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._ClientArea_Toolbars_Dock_Area_Top.Name = "_ClientArea_Toolbars_Dock_Area_Top";
            this._ClientArea_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(557, 27);
            this._ClientArea_Toolbars_Dock_Area_Top.ToolbarsManager = this.tlbNotificationListToolbar;
            // 
            // _ClientArea_Toolbars_Dock_Area_Bottom
            // 
            this._ClientArea_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ClientArea_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._ClientArea_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ClientArea_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ClientArea_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 27);
            this._ClientArea_Toolbars_Dock_Area_Bottom.Name = "_ClientArea_Toolbars_Dock_Area_Bottom";
            this._ClientArea_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(557, 0);
            this._ClientArea_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.tlbNotificationListToolbar;
            // 
            // NotificationsListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolbarContainer);
            this.Controls.Add(this.lvNotificationsList);
            this.Name = "NotificationsListView";
            this.Size = new System.Drawing.Size(557, 603);
            this.Load += new System.EventHandler(this.NotificationsListView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lvNotificationsList)).EndInit();
            this.toolbarContainer.ClientArea.ResumeLayout(false);
            this.toolbarContainer.ResumeLayout(false);
            this.toolbarContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlbNotificationListToolbar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.UltraWinListView.UltraListView lvNotificationsList;
        private Infragistics.Win.Misc.UltraPanel toolbarContainer;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager tlbNotificationListToolbar;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ClientArea_Toolbars_Dock_Area_Bottom;
    }
}
