using Infragistics.Win.Misc;
namespace CommonComponents.Navigator
{
    public partial class frmSearchInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdFindNext = new System.Windows.Forms.Button();
            this.cboFindWhat = new System.Windows.Forms.ComboBox();
            this.lblFindWhat = new System.Windows.Forms.Label();
            this.groupOptions = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.cmdDefault = new System.Windows.Forms.Button();
            this.chkMatchCase = new System.Windows.Forms.CheckBox();
            this.cboMatch = new System.Windows.Forms.ComboBox();
            this.lblMatch = new System.Windows.Forms.Label();
            this.cboDirection = new System.Windows.Forms.ComboBox();
            this.lblDirection = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.groupOptions)).BeginInit();
            this.groupOptions.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(221, 219);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 10;
            this.cmdCancel.Text = "Закрыть";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdFindNext
            // 
            this.cmdFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdFindNext.Location = new System.Drawing.Point(111, 219);
            this.cmdFindNext.Name = "cmdFindNext";
            this.cmdFindNext.Size = new System.Drawing.Size(104, 23);
            this.cmdFindNext.TabIndex = 9;
            this.cmdFindNext.Text = "Найти далее";
            this.cmdFindNext.Click += new System.EventHandler(this.cmdFindNext_Click);
            // 
            // cboFindWhat
            // 
            this.cboFindWhat.Location = new System.Drawing.Point(6, 30);
            this.cboFindWhat.Name = "cboFindWhat";
            this.cboFindWhat.Size = new System.Drawing.Size(293, 21);
            this.cboFindWhat.TabIndex = 1;
            // 
            // lblFindWhat
            // 
            this.lblFindWhat.AutoSize = true;
            this.lblFindWhat.Location = new System.Drawing.Point(3, 14);
            this.lblFindWhat.Name = "lblFindWhat";
            this.lblFindWhat.Size = new System.Drawing.Size(41, 13);
            this.lblFindWhat.TabIndex = 0;
            this.lblFindWhat.Text = "Найти:";
            this.lblFindWhat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupOptions
            // 
            this.groupOptions.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.groupOptions.ExpandedSize = new System.Drawing.Size(293, 140);
            this.groupOptions.Location = new System.Drawing.Point(6, 69);
            this.groupOptions.Name = "groupOptions";
            this.groupOptions.Size = new System.Drawing.Size(293, 140);
            this.groupOptions.TabIndex = 2;
            this.groupOptions.Text = "Параметры поиска";
            this.groupOptions.UseAppStyling = false;
            this.groupOptions.ExpandedStateChanged += new System.EventHandler(this.groupOptions_ExpandedStateChanged);
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.cmdDefault);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.chkMatchCase);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.cboMatch);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.lblMatch);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.cboDirection);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.lblDirection);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(3, 19);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(287, 118);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // cmdDefault
            // 
            this.cmdDefault.Location = new System.Drawing.Point(160, 84);
            this.cmdDefault.Name = "cmdDefault";
            this.cmdDefault.Size = new System.Drawing.Size(113, 23);
            this.cmdDefault.TabIndex = 8;
            this.cmdDefault.Text = "По умолчанию";
            this.cmdDefault.UseVisualStyleBackColor = true;
            this.cmdDefault.Click += new System.EventHandler(this.cmdDefault_Click);
            // 
            // chkMatchCase
            // 
            this.chkMatchCase.AutoSize = true;
            this.chkMatchCase.Location = new System.Drawing.Point(15, 87);
            this.chkMatchCase.Name = "chkMatchCase";
            this.chkMatchCase.Size = new System.Drawing.Size(124, 17);
            this.chkMatchCase.TabIndex = 7;
            this.chkMatchCase.Text = "Учитывать регистр";
            this.chkMatchCase.UseVisualStyleBackColor = true;
            // 
            // cboMatch
            // 
            this.cboMatch.FormattingEnabled = true;
            this.cboMatch.Location = new System.Drawing.Point(96, 40);
            this.cboMatch.Name = "cboMatch";
            this.cboMatch.Size = new System.Drawing.Size(177, 21);
            this.cboMatch.TabIndex = 6;
            // 
            // lblMatch
            // 
            this.lblMatch.AutoSize = true;
            this.lblMatch.Location = new System.Drawing.Point(12, 43);
            this.lblMatch.Name = "lblMatch";
            this.lblMatch.Size = new System.Drawing.Size(71, 13);
            this.lblMatch.TabIndex = 5;
            this.lblMatch.Text = "Совпадение:";
            // 
            // cboDirection
            // 
            this.cboDirection.FormattingEnabled = true;
            this.cboDirection.Location = new System.Drawing.Point(96, 13);
            this.cboDirection.Name = "cboDirection";
            this.cboDirection.Size = new System.Drawing.Size(177, 21);
            this.cboDirection.TabIndex = 4;
            // 
            // lblDirection
            // 
            this.lblDirection.AutoSize = true;
            this.lblDirection.Location = new System.Drawing.Point(12, 16);
            this.lblDirection.Name = "lblDirection";
            this.lblDirection.Size = new System.Drawing.Size(78, 13);
            this.lblDirection.TabIndex = 3;
            this.lblDirection.Text = "Направление:";
            this.lblDirection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "Вперед",
            "Назад",
            "Везде"});
            this.comboBox2.Location = new System.Drawing.Point(105, 13);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(144, 21);
            this.comboBox2.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Направление:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmSearchInfo
            // 
            this.AcceptButton = this.cmdFindNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(306, 249);
            this.Controls.Add(this.groupOptions);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdFindNext);
            this.Controls.Add(this.cboFindWhat);
            this.Controls.Add(this.lblFindWhat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSearchInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Поиск";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmSearchInfo_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSearchInfo_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.groupOptions)).EndInit();
            this.groupOptions.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
         
        #endregion
        internal System.Windows.Forms.Button cmdCancel;
        internal System.Windows.Forms.Button cmdFindNext;
        internal System.Windows.Forms.ComboBox cboFindWhat;
        internal System.Windows.Forms.Label lblFindWhat;
        private UltraExpandableGroupBox groupOptions;
        private UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private System.Windows.Forms.ComboBox cboDirection;
        private System.Windows.Forms.Label lblDirection;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboMatch;
        private System.Windows.Forms.Label lblMatch;
        private System.Windows.Forms.CheckBox chkMatchCase;
        private System.Windows.Forms.Button cmdDefault;
    }
}
