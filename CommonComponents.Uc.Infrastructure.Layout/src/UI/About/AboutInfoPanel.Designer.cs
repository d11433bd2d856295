namespace CommonComponents.Uc.Infrastructure.Layout.UI.About
{
    partial class AboutInfoPanel
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components;

         
        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора 
        /// поместите в него редактируемый код.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand150 = new Infragistics.Win.UltraWinGrid.UltraGridBand("AboutItemInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn743 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn744 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Info");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            this.grdAbout = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.aboutItemInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.teAbout = new Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.grdAbout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aboutItemInfoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // grdAbout
            // 
            this.grdAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdAbout.DataSource = this.aboutItemInfoBindingSource;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdAbout.DisplayLayout.Appearance = appearance13;
            this.grdAbout.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand150.ColHeadersVisible = false;
            ultraGridColumn743.Header.VisiblePosition = 0;
            ultraGridColumn743.Width = 125;
            ultraGridColumn744.Header.VisiblePosition = 1;
            ultraGridColumn744.Width = 119;
            ultraGridBand150.Columns.AddRange(new object[] {
            ultraGridColumn743,
            ultraGridColumn744});
            this.grdAbout.DisplayLayout.BandsSerializer.Add(ultraGridBand150);
            this.grdAbout.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdAbout.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdAbout.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.grdAbout.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.AlwaysShowExtensionCells;
            appearance16.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance16.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance16.BorderColor = System.Drawing.SystemColors.Window;
            this.grdAbout.DisplayLayout.GroupByBox.Appearance = appearance16;
            appearance17.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdAbout.DisplayLayout.GroupByBox.BandLabelAppearance = appearance17;
            this.grdAbout.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdAbout.DisplayLayout.GroupByBox.Hidden = true;
            appearance18.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance18.BackColor2 = System.Drawing.SystemColors.Control;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance18.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdAbout.DisplayLayout.GroupByBox.PromptAppearance = appearance18;
            this.grdAbout.DisplayLayout.MaxColScrollRegions = 1;
            this.grdAbout.DisplayLayout.MaxRowScrollRegions = 1;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            appearance19.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdAbout.DisplayLayout.Override.ActiveCellAppearance = appearance19;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            appearance20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdAbout.DisplayLayout.Override.ActiveRowAppearance = appearance20;
            this.grdAbout.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdAbout.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.grdAbout.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Synchronized;
            this.grdAbout.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdAbout.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdAbout.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            this.grdAbout.DisplayLayout.Override.CardAreaAppearance = appearance21;
            appearance22.BorderColor = System.Drawing.Color.Silver;
            appearance22.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdAbout.DisplayLayout.Override.CellAppearance = appearance22;
            this.grdAbout.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdAbout.DisplayLayout.Override.CellPadding = 0;
            this.grdAbout.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.grdAbout.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.grdAbout.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;
            appearance23.BackColor = System.Drawing.SystemColors.Control;
            appearance23.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance23.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance23.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance23.BorderColor = System.Drawing.SystemColors.Window;
            this.grdAbout.DisplayLayout.Override.GroupByRowAppearance = appearance23;
            appearance24.TextHAlignAsString = "Left";
            this.grdAbout.DisplayLayout.Override.HeaderAppearance = appearance24;
            this.grdAbout.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdAbout.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance25.BackColor = System.Drawing.SystemColors.Window;
            appearance25.BorderColor = System.Drawing.Color.Silver;
            this.grdAbout.DisplayLayout.Override.RowAppearance = appearance25;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            this.grdAbout.DisplayLayout.Override.RowSelectorAppearance = appearance28;
            this.grdAbout.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdAbout.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
            appearance29.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdAbout.DisplayLayout.Override.TemplateAddRowAppearance = appearance29;
            this.grdAbout.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdAbout.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdAbout.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.grdAbout.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdAbout.Location = new System.Drawing.Point(0, 85);
            this.grdAbout.Name = "grdAbout";
            this.grdAbout.Size = new System.Drawing.Size(244, 240);
            this.grdAbout.TabIndex = 0;
            // 
            // aboutItemInfoBindingSource
            // 
            this.aboutItemInfoBindingSource.DataSource = typeof(CommonComponents.Uc.Infrastructure.Interface.Contexts.AboutItemInfo);
            // 
            // teAbout
            // 
            this.teAbout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.teAbout.ContextMenuItems = Infragistics.Win.FormattedLinkLabel.FormattedTextMenuItems.None;
            this.teAbout.Location = new System.Drawing.Point(0, 0);
            this.teAbout.Name = "teAbout";
            this.teAbout.Padding = new System.Drawing.Size(5, 5);
            this.teAbout.ReadOnly = true;
            this.teAbout.Size = new System.Drawing.Size(244, 87);
            this.teAbout.TabIndex = 1;
            this.teAbout.Value = "";
            // 
            // AboutInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.teAbout);
            this.Controls.Add(this.grdAbout);
            this.Name = "AboutInfoPanel";
            this.Size = new System.Drawing.Size(244, 325);
            this.VisibleChanged += new System.EventHandler(this.AboutInfoPanel_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.grdAbout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aboutItemInfoBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid grdAbout;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor teAbout;
        private System.Windows.Forms.BindingSource aboutItemInfoBindingSource;

    }
}
