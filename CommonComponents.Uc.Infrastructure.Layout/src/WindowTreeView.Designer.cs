namespace CommonComponents.Uc.Infrastructure.Layout
{
    partial class WindowTreeView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance("ActiveSubsystem", 788196813);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance("Subsystem", 785472844);
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance("ActiveWindow", 786516626);
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance("Window", 788221063);
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance("Group", 943721485);
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.ultraExpandableGroupBox = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.ultraLabel = new Infragistics.Win.Misc.UltraLabel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.windowTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyWindowTitleTool = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox)).BeginInit();
            this.ultraExpandableGroupBox.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.windowTree)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExpandableGroupBox
            // 
            this.ultraExpandableGroupBox.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)4;
            this.ultraExpandableGroupBox.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.ultraExpandableGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraExpandableGroupBox.Expanded = false;
            this.ultraExpandableGroupBox.ExpandedSize = new System.Drawing.Size(443, 71);
            this.ultraExpandableGroupBox.ExpansionIndicator = (Infragistics.Win.Misc.GroupBoxExpansionIndicator)1;
            this.ultraExpandableGroupBox.HeaderPosition = (Infragistics.Win.Misc.GroupBoxHeaderPosition)3;
            this.ultraExpandableGroupBox.Location = new System.Drawing.Point(0, 331);
            this.ultraExpandableGroupBox.Name = "ultraExpandableGroupBox";
            this.ultraExpandableGroupBox.Size = new System.Drawing.Size(443, 18);
            this.ultraExpandableGroupBox.TabIndex = 8;
            this.ultraExpandableGroupBox.TabStop = false;
            this.ultraExpandableGroupBox.ViewStyle = (Infragistics.Win.Misc.GroupBoxViewStyle)4;
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.ultraLabel);
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(200, 100);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            this.ultraExpandableGroupBoxPanel1.Visible = false;
            // 
            // ultraLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel.Appearance = appearance1;
            this.ultraLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraLabel.Location = new System.Drawing.Point(0, 0);
            this.ultraLabel.Name = "ultraLabel";
            this.ultraLabel.Size = new System.Drawing.Size(200, 100);
            this.ultraLabel.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 326);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(443, 5);
            this.splitter1.TabIndex = 9;
            this.splitter1.TabStop = false;
            // 
            // windowTree
            // 
            appearance2.BackColor = System.Drawing.Color.WhiteSmoke;
            appearance2.BackColor2 = System.Drawing.Color.Gainsboro;
            appearance2.BackGradientStyle = (Infragistics.Win.GradientStyle)13;
            this.windowTree.Appearance = appearance2;
            appearance3.BackColor = System.Drawing.Color.DarkGray;
            appearance3.BackColor2 = System.Drawing.Color.Gainsboro;
            appearance3.BackGradientStyle = (Infragistics.Win.GradientStyle)11;
            appearance4.BackColor = System.Drawing.Color.DarkGray;
            appearance4.BackColor2 = System.Drawing.Color.Gainsboro;
            appearance4.BackGradientStyle = (Infragistics.Win.GradientStyle)11;
            appearance5.FontData.BoldAsString = "True";
            appearance7.BackColor = System.Drawing.Color.Gainsboro;
            appearance7.BackColor2 = System.Drawing.Color.Transparent;
            appearance7.BackGradientStyle = (Infragistics.Win.GradientStyle)2;
            this.windowTree.Appearances.Add(appearance3);
            this.windowTree.Appearances.Add(appearance4);
            this.windowTree.Appearances.Add(appearance5);
            this.windowTree.Appearances.Add(appearance6);
            this.windowTree.Appearances.Add(appearance7);
            this.windowTree.AutoScrollHorizontal = Infragistics.Win.DefaultableBoolean.False;
            this.windowTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.windowTree.ContextMenuStrip = this.contextMenuStrip;
            this.windowTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.windowTree.FullRowSelect = true;
            this.windowTree.ImagePadding = 1;
            this.windowTree.Indent = 10;
            this.windowTree.Location = new System.Drawing.Point(0, 0);
            this.windowTree.Margin = new System.Windows.Forms.Padding(0);
            this.windowTree.Name = "windowTree";
            appearance8.BackColor = System.Drawing.Color.Gainsboro;
            appearance8.BackColor2 = System.Drawing.Color.WhiteSmoke;
            appearance8.BackGradientStyle = (Infragistics.Win.GradientStyle)7;
            appearance8.ForeColor = System.Drawing.Color.Navy;
            _override1.ActiveNodeAppearance = appearance8;
            appearance9.FontData.BoldAsString = "True";
            _override1.HotTrackingNodeAppearance = appearance9;
            _override1.NodeSpacingAfter = 0;
            _override1.NodeSpacingBefore = 0;
            appearance10.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance10.BackColor2 = System.Drawing.Color.AliceBlue;
            appearance10.BackGradientStyle = (Infragistics.Win.GradientStyle)28;
            appearance10.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            _override1.SelectedNodeAppearance = appearance10;
            this.windowTree.Override = _override1;
            this.windowTree.Scrollable = (Infragistics.Win.UltraWinTree.Scrollbar)5;
            this.windowTree.ScrollBounds = (Infragistics.Win.UltraWinTree.ScrollBounds)0;
            this.windowTree.ShowLines = false;
            this.windowTree.ShowRootLines = false;
            this.windowTree.Size = new System.Drawing.Size(443, 326);
            this.windowTree.TabIndex = 0;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyWindowTitleTool});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(229, 26);
            // 
            // copyWindowTitleTool
            // 
            this.copyWindowTitleTool.Name = "copyWindowTitleTool";
            this.copyWindowTitleTool.Size = new System.Drawing.Size(228, 22);
            this.copyWindowTitleTool.Text = "Копировать заголовок окна";
            this.copyWindowTitleTool.Click += new System.EventHandler(this.copyWindowTitleTool_Click);
            // 
            // WindowTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.windowTree);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.ultraExpandableGroupBox);
            this.Name = "WindowTreeView";
            this.Size = new System.Drawing.Size(443, 349);
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox)).EndInit();
            this.ultraExpandableGroupBox.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.windowTree)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel;
        private System.Windows.Forms.Splitter splitter1;
        private Infragistics.Win.UltraWinTree.UltraTree windowTree;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copyWindowTitleTool;
    }
}
