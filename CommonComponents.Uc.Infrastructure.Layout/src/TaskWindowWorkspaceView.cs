/*
 * Provides a WinForms user control that hosts a TaskWindowWorkspace docking manager and lays out
 * the parts that manager draws into. InitializeComponent builds the workspace, two auto-hide
 * controls and eight unpinned tab areas, two for each edge. It sets each of those ten controls'
 * Owner to the same workspace and adds them to this control's Controls collection. The workspace's
 * HostControl is this control, and it saves settings as XML. The constructor runs that designer
 * layout first and then gives the workspace its final name.
 */
namespace CommonComponents.Uc.Infrastructure.Layout
{
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using CommonComponents.Shared.EnvironmentSupport;
    using CommonComponents.Shared.ExceptionHandling;
    using CommonComponents.Uc.Cab.Helpers.LinkSetting;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.UltraWinStatusBar;
    using Infragistics.Workspaces;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;

    /// <summary>
    /// TaskWindowワークスペースクラス
    /// </summary>
    public class TaskWindowWorkspaceView : UserControl
    {
        /// <summary>
        /// コンテナ
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// WSビュー
        /// </summary>
        private TaskWindowWorkspace dockWorkspace;

        /// <summary>
        /// 自動非表示ビュー
        /// </summary>
        private AutoHideControl _MainWorkspaceViewAutoHideControl;
        /// <summary>
        /// 固定解除タブ領域
        /// </summary>
        private UnpinnedTabArea _MainWorkspaceViewUnpinnedTabAreaLeft;
        /// <summary>
        /// 固定解除タブ領域
        /// </summary>
        private UnpinnedTabArea _MainWorkspaceViewUnpinnedTabAreaTop;
        /// <summary>
        /// 固定解除タブ領域
        /// </summary>
        private UnpinnedTabArea _MainWorkspaceViewUnpinnedTabAreaBottom;
        /// <summary>
        /// 固定解除タブ領域
        /// </summary>
        private UnpinnedTabArea _MainWorkspaceViewUnpinnedTabAreaRight;
        /// <summary>
        /// スマートパート情報プロバイダ
        /// </summary>
        private SmartPartInfoProvider infoProvider;
        /// <summary>
        /// 自動非表示ビュー
        /// </summary>
        private AutoHideControl _TaskWindowWorkspaceViewAutoHideControl;
        /// <summary>
        /// 固定解除タブ領域
        /// </summary>
        private UnpinnedTabArea _TaskWindowWorkspaceViewUnpinnedTabAreaTop;
        /// <summary>
        /// 固定解除タブ領域
        /// </summary>
        private UnpinnedTabArea _TaskWindowWorkspaceViewUnpinnedTabAreaBottom;
        /// <summary>
        /// 固定解除タブ領域
        /// </summary>
        private UnpinnedTabArea _TaskWindowWorkspaceViewUnpinnedTabAreaLeft;
        /// <summary>
        /// 固定解除タブ領域
        /// </summary>
        private UnpinnedTabArea _TaskWindowWorkspaceViewUnpinnedTabAreaRight;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The workspace was constructed with this container, so disposing the container also
            // disposes the workspace. This happens only when disposing is true, meaning managed
            // cleanup was requested, and only when the container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Always runs, even when disposing is false, so the base control can release its
            // window handle. On the managed path it also disposes the child controls added in
            // InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
            this._MainWorkspaceViewAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.dockWorkspace = new CommonComponents.Uc.Infrastructure.Layout.TaskWindowWorkspace(this.components);
            this._TaskWindowWorkspaceViewUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TaskWindowWorkspaceViewUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TaskWindowWorkspaceViewUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TaskWindowWorkspaceViewUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TaskWindowWorkspaceViewAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this._MainWorkspaceViewUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainWorkspaceViewUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainWorkspaceViewUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainWorkspaceViewUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            ((System.ComponentModel.ISupportInitialize)(this.dockWorkspace)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainWorkspaceViewAutoHideControl
            // 
            this._MainWorkspaceViewAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._MainWorkspaceViewAutoHideControl.Location = new System.Drawing.Point(0, 0);
            this._MainWorkspaceViewAutoHideControl.Name = "_MainWorkspaceViewAutoHideControl";
            this._MainWorkspaceViewAutoHideControl.Owner = this.dockWorkspace;
            this._MainWorkspaceViewAutoHideControl.Size = new System.Drawing.Size(0, 468);
            this._MainWorkspaceViewAutoHideControl.TabIndex = 4;
            // 
            // dockWorkspace
            // 
            this.dockWorkspace.AnimationSpeed = Infragistics.Win.UltraWinDock.AnimationSpeed.UltraFast;
            this.dockWorkspace.AutoHideDelay = 100;
            this.dockWorkspace.CaptionButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Toolbox;
            this.dockWorkspace.CompressUnpinnedTabs = false;
            this.dockWorkspace.DefaultGroupSettings.PinButtonBehavior = Infragistics.Win.UltraWinDock.PinButtonBehavior.Excel;
            this.dockWorkspace.DefaultGroupSettings.TabLocation = Infragistics.Win.UltraWinDock.Location.Bottom;
            this.dockWorkspace.DefaultGroupSettings.TabSizing = Infragistics.Win.UltraWinTabs.TabSizing.Fixed;
            this.dockWorkspace.DefaultPaneSettings.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.VisualStudio2005Toolbox;
            this.dockWorkspace.DefaultPaneSettings.CanDisplayAsMdiChild = Infragistics.Win.DefaultableBoolean.False;
            this.dockWorkspace.DefaultPaneSettings.PaddingBottom = 0;
            this.dockWorkspace.DefaultPaneSettings.PaddingLeft = 0;
            this.dockWorkspace.DefaultPaneSettings.PaddingRight = 0;
            this.dockWorkspace.DefaultPaneSettings.PaddingTop = 0;
            this.dockWorkspace.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.WindowsXP;
            this.dockWorkspace.HostControl = this;
            this.dockWorkspace.ImageSizeCaption = new System.Drawing.Size(12, 12);
            this.dockWorkspace.LayoutStyle = Infragistics.Win.UltraWinDock.DockAreaLayoutStyle.ScrollableTabs;
            this.dockWorkspace.SaveSettingsFormat = Infragistics.Win.SaveSettingsFormat.XML;
            this.dockWorkspace.ShowDisabledButtons = false;
            this.dockWorkspace.ShowMenuButton = Infragistics.Win.DefaultableBoolean.True;
            this.dockWorkspace.ShowUnpinnedTabAreas = Infragistics.Win.DefaultableBoolean.True;
            this.dockWorkspace.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.VisualStudio2005;
            this.dockWorkspace.WorkspaceName = "";
            this.dockWorkspace.AfterDockChange += new Infragistics.Win.UltraWinDock.PaneEventHandler(this.dockWorkspace_AfterDockChange);
            // 
            // _TaskWindowWorkspaceViewUnpinnedTabAreaLeft
            // 
            this._TaskWindowWorkspaceViewUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._TaskWindowWorkspaceViewUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._TaskWindowWorkspaceViewUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 0);
            this._TaskWindowWorkspaceViewUnpinnedTabAreaLeft.Name = "_TaskWindowWorkspaceViewUnpinnedTabAreaLeft";
            this._TaskWindowWorkspaceViewUnpinnedTabAreaLeft.Owner = this.dockWorkspace;
            this._TaskWindowWorkspaceViewUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 495);
            this._TaskWindowWorkspaceViewUnpinnedTabAreaLeft.TabIndex = 0;
            // 
            // _TaskWindowWorkspaceViewUnpinnedTabAreaRight
            // 
            this._TaskWindowWorkspaceViewUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._TaskWindowWorkspaceViewUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._TaskWindowWorkspaceViewUnpinnedTabAreaRight.Location = new System.Drawing.Point(721, 0);
            this._TaskWindowWorkspaceViewUnpinnedTabAreaRight.Name = "_TaskWindowWorkspaceViewUnpinnedTabAreaRight";
            this._TaskWindowWorkspaceViewUnpinnedTabAreaRight.Owner = this.dockWorkspace;
            this._TaskWindowWorkspaceViewUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 495);
            this._TaskWindowWorkspaceViewUnpinnedTabAreaRight.TabIndex = 1;
            // 
            // _TaskWindowWorkspaceViewUnpinnedTabAreaTop
            // 
            this._TaskWindowWorkspaceViewUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._TaskWindowWorkspaceViewUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._TaskWindowWorkspaceViewUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 0);
            this._TaskWindowWorkspaceViewUnpinnedTabAreaTop.Name = "_TaskWindowWorkspaceViewUnpinnedTabAreaTop";
            this._TaskWindowWorkspaceViewUnpinnedTabAreaTop.Owner = this.dockWorkspace;
            this._TaskWindowWorkspaceViewUnpinnedTabAreaTop.Size = new System.Drawing.Size(721, 0);
            this._TaskWindowWorkspaceViewUnpinnedTabAreaTop.TabIndex = 2;
            // 
            // _TaskWindowWorkspaceViewUnpinnedTabAreaBottom
            // 
            this._TaskWindowWorkspaceViewUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._TaskWindowWorkspaceViewUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._TaskWindowWorkspaceViewUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 495);
            this._TaskWindowWorkspaceViewUnpinnedTabAreaBottom.Name = "_TaskWindowWorkspaceViewUnpinnedTabAreaBottom";
            this._TaskWindowWorkspaceViewUnpinnedTabAreaBottom.Owner = this.dockWorkspace;
            this._TaskWindowWorkspaceViewUnpinnedTabAreaBottom.Size = new System.Drawing.Size(721, 0);
            this._TaskWindowWorkspaceViewUnpinnedTabAreaBottom.TabIndex = 3;
            // 
            // _TaskWindowWorkspaceViewAutoHideControl
            // 
            this._TaskWindowWorkspaceViewAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._TaskWindowWorkspaceViewAutoHideControl.Location = new System.Drawing.Point(0, 0);
            this._TaskWindowWorkspaceViewAutoHideControl.Name = "_TaskWindowWorkspaceViewAutoHideControl";
            this._TaskWindowWorkspaceViewAutoHideControl.Owner = this.dockWorkspace;
            this._TaskWindowWorkspaceViewAutoHideControl.Size = new System.Drawing.Size(0, 495);
            this._TaskWindowWorkspaceViewAutoHideControl.TabIndex = 4;
            // 
            // _MainWorkspaceViewUnpinnedTabAreaTop
            // 
            this._MainWorkspaceViewUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._MainWorkspaceViewUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._MainWorkspaceViewUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 0);
            this._MainWorkspaceViewUnpinnedTabAreaTop.Name = "_MainWorkspaceViewUnpinnedTabAreaTop";
            this._MainWorkspaceViewUnpinnedTabAreaTop.Owner = this.dockWorkspace;
            this._MainWorkspaceViewUnpinnedTabAreaTop.Size = new System.Drawing.Size(721, 0);
            this._MainWorkspaceViewUnpinnedTabAreaTop.TabIndex = 2;
            // 
            // _MainWorkspaceViewUnpinnedTabAreaBottom
            // 
            this._MainWorkspaceViewUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._MainWorkspaceViewUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._MainWorkspaceViewUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 495);
            this._MainWorkspaceViewUnpinnedTabAreaBottom.Name = "_MainWorkspaceViewUnpinnedTabAreaBottom";
            this._MainWorkspaceViewUnpinnedTabAreaBottom.Owner = this.dockWorkspace;
            this._MainWorkspaceViewUnpinnedTabAreaBottom.Size = new System.Drawing.Size(721, 0);
            this._MainWorkspaceViewUnpinnedTabAreaBottom.TabIndex = 3;
            // 
            // _MainWorkspaceViewUnpinnedTabAreaLeft
            // 
            this._MainWorkspaceViewUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._MainWorkspaceViewUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._MainWorkspaceViewUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 0);
            this._MainWorkspaceViewUnpinnedTabAreaLeft.Name = "_MainWorkspaceViewUnpinnedTabAreaLeft";
            this._MainWorkspaceViewUnpinnedTabAreaLeft.Owner = this.dockWorkspace;
            this._MainWorkspaceViewUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 495);
            this._MainWorkspaceViewUnpinnedTabAreaLeft.TabIndex = 0;
            // 
            // _MainWorkspaceViewUnpinnedTabAreaRight
            // 
            this._MainWorkspaceViewUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._MainWorkspaceViewUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._MainWorkspaceViewUnpinnedTabAreaRight.Location = new System.Drawing.Point(721, 0);
            this._MainWorkspaceViewUnpinnedTabAreaRight.Name = "_MainWorkspaceViewUnpinnedTabAreaRight";
            this._MainWorkspaceViewUnpinnedTabAreaRight.Owner = this.dockWorkspace;
            this._MainWorkspaceViewUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 495);
            this._MainWorkspaceViewUnpinnedTabAreaRight.TabIndex = 1;
            // 
            // TaskWindowWorkspaceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this._MainWorkspaceViewAutoHideControl);
            this.Controls.Add(this._TaskWindowWorkspaceViewAutoHideControl);
            this.Controls.Add(this._MainWorkspaceViewUnpinnedTabAreaLeft);
            this.Controls.Add(this._MainWorkspaceViewUnpinnedTabAreaTop);
            this.Controls.Add(this._MainWorkspaceViewUnpinnedTabAreaBottom);
            this.Controls.Add(this._MainWorkspaceViewUnpinnedTabAreaRight);
            this.Controls.Add(this._TaskWindowWorkspaceViewUnpinnedTabAreaTop);
            this.Controls.Add(this._TaskWindowWorkspaceViewUnpinnedTabAreaBottom);
            this.Controls.Add(this._TaskWindowWorkspaceViewUnpinnedTabAreaLeft);
            this.Controls.Add(this._TaskWindowWorkspaceViewUnpinnedTabAreaRight);
            this.Name = "TaskWindowWorkspaceView";
            this.Size = new System.Drawing.Size(721, 495);
            ((System.ComponentModel.ISupportInitialize)(this.dockWorkspace)).EndInit();
            this.ResumeLayout(false);

        }

        #region コンストラクタ

        /// <summary>
        /// TaskWindowWorkspaceViewクラスのコンストラクタ
        /// </summary>
        public TaskWindowWorkspaceView()
        {
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();
            // InitializeComponent sets WorkspaceName to an empty string. This assignment must
            // therefore come after that call, or the designer value would overwrite it.
            dockWorkspace.WorkspaceName = "TaskWindowWorkspace";
        }
        #endregion

        #region Privateメソッド

        /// <summary>
        /// ドッキングの変更後に呼び出されるイベント
        /// </summary>
        /// <param name="sender">呼び出し元コンポーネント</param>
        /// <param name="e">ペインのイベント引数</param>
        private void dockWorkspace_AfterDockChange(object sender, PaneEventArgs e)
        {

        }
        #endregion

    }
}
