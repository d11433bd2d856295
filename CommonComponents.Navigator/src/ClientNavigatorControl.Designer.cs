namespace CommonComponents.Navigator
{
	partial class ClientNavigatorControl
	{
		private System.ComponentModel.IContainer components;        

		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.mnuColumnHeader = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuColName = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuColSortRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSortAsc = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSortDesc = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuColSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuColGroupBy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSummary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSummaryCount = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSummarySum = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSummaryMin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSummaryMax = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSummaryAvg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSummaryBar = new System.Windows.Forms.ToolStripSeparator();
            this.mnuColSummaryRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSummaryClear = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuColSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuColCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRowSelector = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRowSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRowSelectNone = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRowSelectInv = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRowSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRowFixChecked = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRowFixNone = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOperations = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuOpColumnName = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tlpHeadline = new System.Windows.Forms.TableLayoutPanel();
            this.gridSettings = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.gridResults = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.mnuColumnHeader.SuspendLayout();
            this.mnuRowSelector.SuspendLayout();
            this.mnuOperations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridResults)).BeginInit();
            this.SuspendLayout();
            // 
            // mnuColumnHeader
            // 
            this.mnuColumnHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuColName,
            this.mnuColSeparator1,
            this.mnuColSortRemove,
            this.mnuColSortAsc,
            this.mnuColSortDesc,
            this.mnuColSeparator2,
            this.mnuColSearch,
            this.mnuColSeparator3,
            this.mnuColGroupBy,
            this.mnuColMerge,
            this.mnuColSummary,
            this.mnuColSeparator4,
            this.mnuColCopy});
            this.mnuColumnHeader.Name = "mnuContext";
            this.mnuColumnHeader.Size = new System.Drawing.Size(204, 226);
            // 
            // mnuColName
            // 
            this.mnuColName.Name = "mnuColName";
            this.mnuColName.Size = new System.Drawing.Size(203, 22);
            this.mnuColName.Text = "Column Name";
            // 
            // mnuColSeparator1
            // 
            this.mnuColSeparator1.Name = "mnuColSeparator1";
            this.mnuColSeparator1.Size = new System.Drawing.Size(200, 6);
            // 
            // mnuColSortRemove
            // 
            this.mnuColSortRemove.Name = "mnuColSortRemove";
            this.mnuColSortRemove.Size = new System.Drawing.Size(203, 22);
            this.mnuColSortRemove.Text = "(без сортировки)";
            this.mnuColSortRemove.ToolTipText = "Удалить сортировку по текущему реквизиту";
            this.mnuColSortRemove.Click += new System.EventHandler(this.mnuColSortRemove_Click);
            // 
            // mnuColSortAsc
            // 
            this.mnuColSortAsc.Name = "mnuColSortAsc";
            this.mnuColSortAsc.Size = new System.Drawing.Size(203, 22);
            this.mnuColSortAsc.Text = "По возрастанию";
            this.mnuColSortAsc.ToolTipText = "Сортировать по возрастанию";
            this.mnuColSortAsc.Click += new System.EventHandler(this.mnuColSortAsc_Click);
            // 
            // mnuColSortDesc
            // 
            this.mnuColSortDesc.Name = "mnuColSortDesc";
            this.mnuColSortDesc.Size = new System.Drawing.Size(203, 22);
            this.mnuColSortDesc.Text = "По убыванию";
            this.mnuColSortDesc.ToolTipText = "Сортировать по убыванию";
            this.mnuColSortDesc.Click += new System.EventHandler(this.mnuColSortDesc_Click);
            // 
            // mnuColSeparator2
            // 
            this.mnuColSeparator2.Name = "mnuColSeparator2";
            this.mnuColSeparator2.Size = new System.Drawing.Size(200, 6);
            // 
            // mnuColSearch
            // 
            this.mnuColSearch.Name = "mnuColSearch";
            this.mnuColSearch.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F3));
            this.mnuColSearch.Size = new System.Drawing.Size(203, 22);
            this.mnuColSearch.Text = "Поиск по колонке...";
            this.mnuColSearch.Click += new System.EventHandler(this.mnuColSearch_Click);
            // 
            // mnuColSeparator3
            // 
            this.mnuColSeparator3.Name = "mnuColSeparator3";
            this.mnuColSeparator3.Size = new System.Drawing.Size(200, 6);
            // 
            // mnuColGroupBy
            // 
            this.mnuColGroupBy.Name = "mnuColGroupBy";
            this.mnuColGroupBy.Size = new System.Drawing.Size(203, 22);
            this.mnuColGroupBy.Text = "Группировка";
            this.mnuColGroupBy.Click += new System.EventHandler(this.mnuColGroupBy_Click);
            // 
            // mnuColMerge
            // 
            this.mnuColMerge.Name = "mnuColMerge";
            this.mnuColMerge.Size = new System.Drawing.Size(203, 22);
            this.mnuColMerge.Text = "Объединить";
            this.mnuColMerge.ToolTipText = "Объединить ячейки с одинаковыми значениями в одну";
            this.mnuColMerge.Click += new System.EventHandler(this.mnuColMerge_Click);
            // 
            // mnuColSummary
            // 
            this.mnuColSummary.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuColSummaryCount,
            this.mnuColSummarySum,
            this.mnuColSummaryMin,
            this.mnuColSummaryMax,
            this.mnuColSummaryAvg,
            this.mnuColSummaryBar,
            this.mnuColSummaryRemove,
            this.mnuColSummaryClear});
            this.mnuColSummary.Name = "mnuColSummary";
            this.mnuColSummary.Size = new System.Drawing.Size(203, 22);
            this.mnuColSummary.Text = "Функция";
            // 
            // mnuColSummaryCount
            // 
            this.mnuColSummaryCount.Name = "mnuColSummaryCount";
            this.mnuColSummaryCount.Size = new System.Drawing.Size(212, 22);
            this.mnuColSummaryCount.Text = "Количество";
            this.mnuColSummaryCount.Click += new System.EventHandler(this.mnuColSummaryCount_Click);
            // 
            // mnuColSummarySum
            // 
            this.mnuColSummarySum.Name = "mnuColSummarySum";
            this.mnuColSummarySum.Size = new System.Drawing.Size(212, 22);
            this.mnuColSummarySum.Text = "Сумма";
            this.mnuColSummarySum.Click += new System.EventHandler(this.mnuColSummarySum_Click);
            // 
            // mnuColSummaryMin
            // 
            this.mnuColSummaryMin.Name = "mnuColSummaryMin";
            this.mnuColSummaryMin.Size = new System.Drawing.Size(212, 22);
            this.mnuColSummaryMin.Text = "Минимальное значение";
            this.mnuColSummaryMin.Click += new System.EventHandler(this.mnuColSummaryMin_Click);
            // 
            // mnuColSummaryMax
            // 
            this.mnuColSummaryMax.Name = "mnuColSummaryMax";
            this.mnuColSummaryMax.Size = new System.Drawing.Size(212, 22);
            this.mnuColSummaryMax.Text = "Максимальное значение";
            this.mnuColSummaryMax.Click += new System.EventHandler(this.mnuColSummaryMax_Click);
            // 
            // mnuColSummaryAvg
            // 
            this.mnuColSummaryAvg.Name = "mnuColSummaryAvg";
            this.mnuColSummaryAvg.Size = new System.Drawing.Size(212, 22);
            this.mnuColSummaryAvg.Text = "Среднее значение";
            this.mnuColSummaryAvg.Click += new System.EventHandler(this.mnuColSummaryAvg_Click);
            // 
            // mnuColSummaryBar
            // 
            this.mnuColSummaryBar.Name = "mnuColSummaryBar";
            this.mnuColSummaryBar.Size = new System.Drawing.Size(209, 6);
            // 
            // mnuColSummaryRemove
            // 
            this.mnuColSummaryRemove.Name = "mnuColSummaryRemove";
            this.mnuColSummaryRemove.Size = new System.Drawing.Size(212, 22);
            this.mnuColSummaryRemove.Text = "Удалить все функции";
            this.mnuColSummaryRemove.ToolTipText = "Удалить все функции текущего реквизита";
            this.mnuColSummaryRemove.Click += new System.EventHandler(this.mnuColSummaryRemove_Click);
            // 
            // mnuColSummaryClear
            // 
            this.mnuColSummaryClear.Name = "mnuColSummaryClear";
            this.mnuColSummaryClear.Size = new System.Drawing.Size(212, 22);
            this.mnuColSummaryClear.Text = "Очистить все";
            this.mnuColSummaryClear.ToolTipText = "Удалить все функции для всех реквизитов";
            this.mnuColSummaryClear.Click += new System.EventHandler(this.mnuColSummaryClear_Click);
            // 
            // mnuColSeparator4
            // 
            this.mnuColSeparator4.Name = "mnuColSeparator4";
            this.mnuColSeparator4.Size = new System.Drawing.Size(200, 6);
            // 
            // mnuColCopy
            // 
            this.mnuColCopy.Name = "mnuColCopy";
            this.mnuColCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.mnuColCopy.Size = new System.Drawing.Size(203, 22);
            this.mnuColCopy.Text = "Копировать";
            this.mnuColCopy.ToolTipText = "Копировать выделенный фрагмент в буфер обмена";
            this.mnuColCopy.Click += new System.EventHandler(this.mnuColCopy_Click);
            // 
            // mnuRowSelector
            // 
            this.mnuRowSelector.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRowSelectAll,
            this.mnuRowSelectNone,
            this.mnuRowSelectInv,
            this.mnuRowSeparator1,
            this.mnuRowFixChecked,
            this.mnuRowFixNone});
            this.mnuRowSelector.Name = "mnuContext";
            this.mnuRowSelector.Size = new System.Drawing.Size(266, 120);
            // 
            // mnuRowSelectAll
            // 
            this.mnuRowSelectAll.Name = "mnuRowSelectAll";
            this.mnuRowSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.mnuRowSelectAll.Size = new System.Drawing.Size(265, 22);
            this.mnuRowSelectAll.Text = "Выбрать все строки";
            this.mnuRowSelectAll.Click += new System.EventHandler(this.mnuRowSelectAll_Click);
            // 
            // mnuRowSelectNone
            // 
            this.mnuRowSelectNone.Name = "mnuRowSelectNone";
            this.mnuRowSelectNone.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.mnuRowSelectNone.Size = new System.Drawing.Size(265, 22);
            this.mnuRowSelectNone.Text = "Отменить выборку строк";
            this.mnuRowSelectNone.Click += new System.EventHandler(this.mnuRowSelectNone_Click);
            // 
            // mnuRowSelectInv
            // 
            this.mnuRowSelectInv.Name = "mnuRowSelectInv";
            this.mnuRowSelectInv.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.mnuRowSelectInv.Size = new System.Drawing.Size(265, 22);
            this.mnuRowSelectInv.Text = "Инвертировать выбанные";
            this.mnuRowSelectInv.Click += new System.EventHandler(this.mnuRowSelectInv_Click);
            // 
            // mnuRowSeparator1
            // 
            this.mnuRowSeparator1.Name = "mnuRowSeparator1";
            this.mnuRowSeparator1.Size = new System.Drawing.Size(262, 6);
            // 
            // mnuRowFixChecked
            // 
            this.mnuRowFixChecked.Name = "mnuRowFixChecked";
            this.mnuRowFixChecked.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.mnuRowFixChecked.Size = new System.Drawing.Size(265, 22);
            this.mnuRowFixChecked.Text = "Зафиксировать выбанные";
            this.mnuRowFixChecked.Click += new System.EventHandler(this.mnuRowFixChecked_Click);
            // 
            // mnuRowFixNone
            // 
            this.mnuRowFixNone.Name = "mnuRowFixNone";
            this.mnuRowFixNone.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.mnuRowFixNone.Size = new System.Drawing.Size(265, 22);
            this.mnuRowFixNone.Text = "Отменить фиксацию строк";
            this.mnuRowFixNone.Click += new System.EventHandler(this.mnuRowFixNone_Click);
            // 
            // mnuOperations
            // 
            this.mnuOperations.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpColumnName,
            this.mnuOpSeparator1,
            this.toolStripMenuItem2});
            this.mnuOperations.Name = "mnuContext";
            this.mnuOperations.Size = new System.Drawing.Size(153, 54);
            // 
            // mnuOpColumnName
            // 
            this.mnuOpColumnName.Name = "mnuOpColumnName";
            this.mnuOpColumnName.Size = new System.Drawing.Size(152, 22);
            this.mnuOpColumnName.Text = "Column Name";
            // 
            // mnuOpSeparator1
            // 
            this.mnuOpSeparator1.Name = "mnuOpSeparator1";
            this.mnuOpSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem2.Text = "Operations...";
            // 
            // tlpHeadline
            // 
            this.tlpHeadline.AutoSize = true;
            this.tlpHeadline.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpHeadline.ColumnCount = 2;
            this.tlpHeadline.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpHeadline.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpHeadline.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpHeadline.Location = new System.Drawing.Point(0, 0);
            this.tlpHeadline.Name = "tlpHeadline";
            this.tlpHeadline.RowCount = 1;
            this.tlpHeadline.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpHeadline.Size = new System.Drawing.Size(418, 0);
            this.tlpHeadline.TabIndex = 13;
            // 
            // gridSettings
            // 
            this.gridSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSettings.Location = new System.Drawing.Point(0, 0);
            this.gridSettings.Name = "gridSettings";
            this.gridSettings.Size = new System.Drawing.Size(418, 321);
            this.gridSettings.TabIndex = 14;
            this.gridSettings.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChange;
            this.gridSettings.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // gridResults
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridResults.DisplayLayout.Appearance = appearance1;
            this.gridResults.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridResults.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridResults.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridResults.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridResults.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridResults.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridResults.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridResults.DisplayLayout.MaxColScrollRegions = 1;
            this.gridResults.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridResults.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridResults.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.gridResults.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridResults.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.gridResults.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridResults.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridResults.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.gridResults.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gridResults.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.gridResults.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.gridResults.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridResults.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gridResults.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridResults.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridResults.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gridResults.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridResults.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridResults.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridResults.Location = new System.Drawing.Point(0, 0);
            this.gridResults.Name = "gridResults";
            this.gridResults.Size = new System.Drawing.Size(418, 321);
            this.gridResults.TabIndex = 15;
            this.gridResults.Text = "ultraGrid1";
            this.gridResults.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridResults_InitializeRow);
            // 
            // ClientNavigatorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridResults);
            this.Controls.Add(this.gridSettings);
            this.Controls.Add(this.tlpHeadline);
            this.Name = "ClientNavigatorControl";
            this.Size = new System.Drawing.Size(418, 321);
            this.mnuColumnHeader.ResumeLayout(false);
            this.mnuRowSelector.ResumeLayout(false);
            this.mnuOperations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridResults)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		private System.Windows.Forms.ContextMenuStrip mnuColumnHeader;
		private System.Windows.Forms.ToolStripMenuItem mnuColSortAsc;
		private System.Windows.Forms.ToolStripMenuItem mnuColSortDesc;
		private System.Windows.Forms.ToolStripSeparator mnuColSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mnuColSearch;
		private System.Windows.Forms.ToolStripMenuItem mnuColSortRemove;
		private System.Windows.Forms.ToolStripSeparator mnuColSeparator3;
		private System.Windows.Forms.ToolStripMenuItem mnuColSummary;
		private System.Windows.Forms.ToolStripMenuItem mnuColSummarySum;
		private System.Windows.Forms.ToolStripMenuItem mnuColSummaryMin;
		private System.Windows.Forms.ToolStripMenuItem mnuColSummaryMax;
		private System.Windows.Forms.ToolStripMenuItem mnuColSummaryAvg;
		private System.Windows.Forms.ToolStripSeparator mnuColSummaryBar;
		private System.Windows.Forms.ToolStripMenuItem mnuColSummaryRemove;
		private System.Windows.Forms.ContextMenuStrip mnuRowSelector;
		private System.Windows.Forms.ToolStripMenuItem mnuRowSelectAll;
		private System.Windows.Forms.ToolStripMenuItem mnuRowSelectNone;
		private System.Windows.Forms.ToolStripMenuItem mnuRowSelectInv;
		private System.Windows.Forms.ToolStripSeparator mnuRowSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mnuRowFixChecked;
		private System.Windows.Forms.ToolStripMenuItem mnuRowFixNone;
		private System.Windows.Forms.ToolStripMenuItem mnuColMerge;
		private System.Windows.Forms.ToolStripMenuItem mnuColGroupBy;
		private System.Windows.Forms.ToolStripMenuItem mnuColSummaryClear;
		private System.Windows.Forms.ToolStripSeparator mnuColSeparator4;
		private System.Windows.Forms.ToolStripMenuItem mnuColCopy;
		private System.Windows.Forms.ToolStripMenuItem mnuColName;
		private System.Windows.Forms.ToolStripSeparator mnuColSeparator1;
		private System.Windows.Forms.ContextMenuStrip mnuOperations;
		private Infragistics.Win.UltraWinGrid.UltraGrid gridResults;
		private System.Windows.Forms.ToolStripMenuItem mnuOpColumnName;
		private System.Windows.Forms.ToolStripSeparator mnuOpSeparator1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem mnuColSummaryCount;
		private System.Windows.Forms.TableLayoutPanel tlpHeadline;
		private Infragistics.Win.UltraWinGrid.UltraGrid gridSettings;

		private enum NavigatorControlState
		{
			Disabled = 0,
			Refresh = 1,
			ResultView = 2,
			ConditionView = 3
		}

		private enum CheckStates : byte
		{
			Unchecked = 0,
			Checked = 1,
			Invert = 2
		} 
	}
}
