using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;

using Infragistics.Win;
using Infragistics.Win.Misc;

using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.UI;
using CommonComponents.Uc.Infrastructure.Interface.Commands;

using CommonComponents.Shared;

using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Layout.OptionsEditor;

namespace CommonComponents.Uc.Infrastructure.Layout {
    [SmartPart]
	[RegisterPublishers("command:UnifiedClient.CAI.Layout.OptionsApply",
						"command:UnifiedClient.CAI.Layout.OptionsDefault",
                        "command:UnifiedClient.CAI.Layout.OptionsReadAll",
                        "command:UnifiedClient.CAI.Layout.OptionsSaveAll")]
	public class OptionsEditorLayout : UserControl {
		private System.ComponentModel.IContainer components = null;
		private SplitContainer splitContainer1;
		private System.Windows.Forms.Panel panel1;
        private Label OptionsCollectionLabel;
		private System.Windows.Forms.Panel panel4;
		private Label OptionLabel;
		private Splitter splitter1;
		private RichTextBox optionCollectionDescriptionRichTextBox;
		private System.Windows.Forms.Panel panel2;
        private Label label2;
		private UltraPanel editorPanel;
        private Label optionNameLabel;
		private Label collectionNameLabel;
		private RichTextBox DescriptionTextBox;
		private Panel panel3;
		private Label label5;
		private Splitter splitter3;
		private TreeView optionsTreeView;
		private TreeNode currentNode = null;

        private IOptionValueEditor optionValueEditor;

        protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.optionsTreeView = new System.Windows.Forms.TreeView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.OptionsCollectionLabel = new System.Windows.Forms.Label();
			this.DescriptionTextBox = new System.Windows.Forms.RichTextBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.editorPanel = new Infragistics.Win.Misc.UltraPanel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.optionNameLabel = new System.Windows.Forms.Label();
			this.OptionLabel = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.optionCollectionDescriptionRichTextBox = new System.Windows.Forms.RichTextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.collectionNameLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.editorPanel.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.optionsTreeView);
			this.splitContainer1.Panel1.Controls.Add(this.panel1);
			this.splitContainer1.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.splitContainer1.Panel2.Controls.Add(this.DescriptionTextBox);
			this.splitContainer1.Panel2.Controls.Add(this.panel3);
			this.splitContainer1.Panel2.Controls.Add(this.splitter3);
			this.splitContainer1.Panel2.Controls.Add(this.editorPanel);
			this.splitContainer1.Panel2.Controls.Add(this.panel4);
			this.splitContainer1.Panel2.Controls.Add(this.splitter1);
			this.splitContainer1.Panel2.Controls.Add(this.optionCollectionDescriptionRichTextBox);
			this.splitContainer1.Panel2.Controls.Add(this.panel2);
			this.splitContainer1.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.splitContainer1.Size = new System.Drawing.Size(488, 510);
			this.splitContainer1.SplitterDistance = 168;
			this.splitContainer1.TabIndex = 1;
			// 
			// optionsTreeView
			// 
			this.optionsTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.optionsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.optionsTreeView.FullRowSelect = true;
			this.optionsTreeView.HideSelection = false;
			this.optionsTreeView.Indent = 32;
			this.optionsTreeView.Location = new System.Drawing.Point(0, 14);
			this.optionsTreeView.Name = "optionsTreeView";
			this.optionsTreeView.ShowRootLines = false;
			this.optionsTreeView.Size = new System.Drawing.Size(166, 494);
			this.optionsTreeView.TabIndex = 5;
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.panel1.Controls.Add(this.OptionsCollectionLabel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(166, 14);
			this.panel1.TabIndex = 1;
			// 
			// OptionsCollectionLabel
			// 
			this.OptionsCollectionLabel.AutoSize = true;
			this.OptionsCollectionLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OptionsCollectionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.OptionsCollectionLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.OptionsCollectionLabel.Location = new System.Drawing.Point(3, -1);
			this.OptionsCollectionLabel.Name = "OptionsCollectionLabel";
			this.OptionsCollectionLabel.Size = new System.Drawing.Size(159, 15);
			this.OptionsCollectionLabel.TabIndex = 0;
			this.OptionsCollectionLabel.Text = "Настройки подсистем:";
			// 
			// DescriptionTextBox
			// 
			this.DescriptionTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.DescriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DescriptionTextBox.Location = new System.Drawing.Point(0, 241);
			this.DescriptionTextBox.Name = "DescriptionTextBox";
			this.DescriptionTextBox.ReadOnly = true;
			this.DescriptionTextBox.Size = new System.Drawing.Size(314, 267);
			this.DescriptionTextBox.TabIndex = 36;
			this.DescriptionTextBox.Text = "";
			// 
			// panel3
			// 
			this.panel3.AutoSize = true;
			this.panel3.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.panel3.Controls.Add(this.label5);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 228);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(314, 13);
			this.panel3.TabIndex = 35;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label5.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label5.Location = new System.Drawing.Point(3, -2);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 15);
			this.label5.TabIndex = 2;
			this.label5.Text = "Описание";
			// 
			// splitter3
			// 
			this.splitter3.BackColor = System.Drawing.SystemColors.Control;
			this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter3.Location = new System.Drawing.Point(0, 223);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(314, 5);
			this.splitter3.TabIndex = 34;
			this.splitter3.TabStop = false;
			// 
			// editorPanel
			// 
			appearance1.BackColor = System.Drawing.Color.White;
			this.editorPanel.Appearance = appearance1;
			this.editorPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.editorPanel.Location = new System.Drawing.Point(0, 79);
			this.editorPanel.Name = "editorPanel";
			this.editorPanel.Size = new System.Drawing.Size(314, 144);
			this.editorPanel.TabIndex = 26;
			// 
			// panel4
			// 
			this.panel4.AutoSize = true;
			this.panel4.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.panel4.Controls.Add(this.optionNameLabel);
			this.panel4.Controls.Add(this.OptionLabel);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 66);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(314, 13);
			this.panel4.TabIndex = 25;
			// 
			// optionNameLabel
			// 
			this.optionNameLabel.AutoSize = true;
			this.optionNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optionNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.optionNameLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.optionNameLabel.Location = new System.Drawing.Point(92, 0);
			this.optionNameLabel.Name = "optionNameLabel";
			this.optionNameLabel.Size = new System.Drawing.Size(71, 13);
			this.optionNameLabel.TabIndex = 2;
			this.optionNameLabel.Text = "Настройка";
			// 
			// OptionLabel
			// 
			this.OptionLabel.AutoSize = true;
			this.OptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.OptionLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.OptionLabel.Location = new System.Drawing.Point(3, -2);
			this.OptionLabel.Name = "OptionLabel";
			this.OptionLabel.Size = new System.Drawing.Size(83, 15);
			this.OptionLabel.TabIndex = 2;
			this.OptionLabel.Text = "Настройка:";
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.Control;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 61);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(314, 5);
			this.splitter1.TabIndex = 24;
			this.splitter1.TabStop = false;
			// 
			// optionCollectionDescriptionRichTextBox
			// 
			this.optionCollectionDescriptionRichTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.optionCollectionDescriptionRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.optionCollectionDescriptionRichTextBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.optionCollectionDescriptionRichTextBox.Location = new System.Drawing.Point(0, 14);
			this.optionCollectionDescriptionRichTextBox.Name = "optionCollectionDescriptionRichTextBox";
			this.optionCollectionDescriptionRichTextBox.Size = new System.Drawing.Size(314, 47);
			this.optionCollectionDescriptionRichTextBox.TabIndex = 23;
			this.optionCollectionDescriptionRichTextBox.Text = "";
			// 
			// panel2
			// 
			this.panel2.AutoSize = true;
			this.panel2.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.panel2.Controls.Add(this.collectionNameLabel);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(314, 14);
			this.panel2.TabIndex = 22;
			// 
			// collectionNameLabel
			// 
			this.collectionNameLabel.AutoSize = true;
			this.collectionNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.collectionNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.collectionNameLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.collectionNameLabel.Location = new System.Drawing.Point(92, 1);
			this.collectionNameLabel.Name = "collectionNameLabel";
			this.collectionNameLabel.Size = new System.Drawing.Size(71, 13);
			this.collectionNameLabel.TabIndex = 3;
			this.collectionNameLabel.Text = "Настройка";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label2.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.label2.Location = new System.Drawing.Point(3, -1);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(83, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "Коллекция:";
			// 
			// OptionsEditorLayout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.splitContainer1);
			this.MinimumSize = new System.Drawing.Size(486, 395);
			this.Name = "OptionsEditorLayout";
			this.Size = new System.Drawing.Size(488, 510);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.editorPanel.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		public static Guid OptionsEditorLayoutClassId { get { return new Guid("de23085c-49f8-439d-9122-d8787a7fd876"); } }

		private OptionsEditorPresenter _presenter;
		private PresentationContext context;
		public OptionsEditorLayout(PresentationContext context) {
			if(context == null) throw new ArgumentNullException("context");
			this.context = context;
			currentNode = null;
			InitializeComponent();
			PrepareRibbonMenu();
			this.optionsTreeView.AfterSelect += new TreeViewEventHandler(OptionsTreeView_AfterSelect);
		}

        private UcRibbonButtonToolContext defButton;
        private UcRibbonButtonToolContext applyButton;
		private UcRibbonCheckButtonToolContext autoApplyButton;

        private UcRibbonButtonToolContext saveAllButton;
        private UcRibbonButtonToolContext readAllButton;

        private void PrepareRibbonMenu() {
            context.ResourceManagerName = "RecourceManager: CommonComponents.Uc.Infrastructure.Resources";

            defButton = new UcRibbonButtonToolContext(context, "btn:Default", "command:UnifiedClient.CAI.Layout.OptionsDefault");
            defButton.Text = "По умолчанию";
            defButton.LargeImageName = "Default24";
            defButton.SmallImageName = "Default14";

            this.applyButton = new UcRibbonButtonToolContext(context, "btn:Apply", "command:UnifiedClient.CAI.Layout.OptionsApply");
            this.applyButton.Text = "Применить";
            this.applyButton.LargeImageName = "Apply24";
            this.applyButton.SmallImageName = "Apply14";

            this.autoApplyButton = new UcRibbonCheckButtonToolContext(context, "btn:AtoApply", "command:UnifiedClient.CAI.Layout.OptionsAtoApply");
            this.autoApplyButton.Text = "Авто Применить";
            this.autoApplyButton.Checked = true;
            this.autoApplyButton.LargeImageName = "AutoApply24";
            this.autoApplyButton.SmallImageName = "AutoApply14";

            this.saveAllButton = new UcRibbonButtonToolContext(context, "btn:SaveAll", "command:UnifiedClient.CAI.Layout.OptionsSaveAll");         
            this.saveAllButton.Text = "Сохранить";
            this.saveAllButton.LargeImageName = "Save24";
            this.saveAllButton.SmallImageName = "Save14";

            this.readAllButton = new UcRibbonButtonToolContext(context, "btn:ReadAll", "command:UnifiedClient.CAI.Layout.OptionsReadAll");
            this.readAllButton.Text = "Загрузить";
            this.readAllButton.LargeImageName = "Open24";
            this.readAllButton.SmallImageName = "Open14";

            UcRibbonTabContext optionsTab = new UcRibbonTabContext(context, "OptionsTab");
            optionsTab.Text = "Настройка";

            UcRibbonGroupContext optionAppGroup = optionsTab.AddGroup("groupAll");
            UcRibbonGroupContext optionParamsGroup = optionsTab.AddGroup("groupParam");

            optionAppGroup.Text = "";
            optionParamsGroup.Text = "";

            optionAppGroup.ToolList.AddRange(new UcRibbonToolInstanceSettings[] {
                new UcRibbonToolInstanceSettings(this.saveAllButton.ItemName, UcRibbonToolSize.Large) { IsFirstInGroup = true },
                new UcRibbonToolInstanceSettings(this.readAllButton.ItemName, UcRibbonToolSize.Large)
                });

            optionParamsGroup.ToolList.AddRange(new UcRibbonToolInstanceSettings[] { new UcRibbonToolInstanceSettings(this.defButton.ItemName, UcRibbonToolSize.Large) { IsFirstInGroup = true },
                new UcRibbonToolInstanceSettings(this.autoApplyButton.ItemName, UcRibbonToolSize.Large),
                new UcRibbonToolInstanceSettings(this.applyButton.ItemName, UcRibbonToolSize.Large)
            });

            this.context.UiVisualizationCollection.AddRange(new VisualizationElementBase[] { defButton, applyButton, autoApplyButton, saveAllButton, readAllButton, optionsTab });
            this.context.ActiveMenuTab = optionsTab.ItemName;
        }

		private IUcMessageService messageService;
		[ServiceDependency]
		public IUcMessageService MessageService {
			get { return messageService; }
			set { messageService = value; }
		}

		private IUcVisualStatePrivateService vsService;
		[ServiceDependency]
		public IUcVisualStatePrivateService VsService {
			get { return vsService; }
			set { vsService = value; }
		}

		private void FillFieldsFromSelected(Boolean autoUpdate) {
			if(autoUpdate && this.optionValueEditor != null) {
				UpdateValue();
			}

			IOptionValueEditor editor = optionValueEditor;
			optionValueEditor = null;

			if(currentNode is OptionsDataContextBaseTreeNodeWrapper) {
				collectionNameLabel.Text =  string.Format("{0}/{1}", currentNode.Parent.Text, ((currentNode as OptionsDataContextBaseTreeNodeWrapper)).Item.UfName);
				optionCollectionDescriptionRichTextBox.Text = ((currentNode as OptionsDataContextBaseTreeNodeWrapper)).Item.Description;
				DescriptionTextBox.Text = "";
				optionNameLabel.Text = "";
				defButton.Enabled = false;
				applyButton.Enabled = false;
				if (editor != null)
				{
					editor.Visible = false;
				} 
			} else if(currentNode is DefaultOptionItemAndKeyTreeNodeWrapper) {
				collectionNameLabel.Text = string.Format("{0}/{1}", currentNode.Parent.Parent.Text, (currentNode.Parent as OptionsDataContextBaseTreeNodeWrapper).Item.UfName);
				optionCollectionDescriptionRichTextBox.Text = (currentNode.Parent as OptionsDataContextBaseTreeNodeWrapper).Item.Description;
				string key = (currentNode as DefaultOptionItemAndKeyTreeNodeWrapper).Key;
                OptionsDataContextBase optionsCollection = (currentNode.Parent as OptionsDataContextBaseTreeNodeWrapper).Item;
                IDefaultOptionItem defaultOptionItem = (currentNode as DefaultOptionItemAndKeyTreeNodeWrapper).Item;
				IDataContextItem value = (currentNode.Parent as OptionsDataContextBaseTreeNodeWrapper).Item.GetItem(key);

                IPolicyList<ILifetimePolicy> lifeTimePolicies = defaultOptionItem.Policy.Acquire<ILifetimePolicy>();
                ILifetimePolicy optionEditorPolicy;
                Control editorControl = null;
                if (lifeTimePolicies.TryGet("OptionEditor", out optionEditorPolicy))
                {
                    string type = optionEditorPolicy.GetValue() as string;
                    var uiType = Type.GetType(type, false) ?? typeof(ValueEditor);
                    if (editor != null && uiType == editor.GetType()) {
                        editorControl = (Control)editor;
                    } else
                    {
                        try
                        {
                            editorControl = (Activator.CreateInstance(uiType) as IOptionValueEditor) as Control;
                        }
                        catch
                        {
                            editorControl = new ValueEditor();
                        }
                        editorPanel.ClientArea.Controls.Clear();
                    }
                }
                else
                {
                    if (editor != null && editor is ValueEditor)
                    {
                        editorControl = (Control)editor;
                    }
                    else
                    {
                        editorControl = new ValueEditor();
                        editorPanel.ClientArea.Controls.Clear();
                    }
                }

				if (!editorPanel.ClientArea.Controls.Contains(editorControl))
				{
					try
					{
						editorPanel.ClientArea.SuspendLayout();
						editorPanel.SuspendLayout();
						editorControl.SuspendLayout();

						editorPanel.ClientArea.Controls.Add(editorControl);
						editorPanel.Height = editorControl.Height;
						editorControl.Dock = DockStyle.Fill;
						if ( this.splitContainer1.Panel2MinSize < editorControl.MinimumSize.Width)
						{
							this.splitContainer1.Panel2MinSize = editorControl.MinimumSize.Width;
						}

						editorControl.ResumeLayout(false);
						editorControl.PerformLayout();

					}
					finally
					{
						editorPanel.ClientArea.ResumeLayout(false);
						editorPanel.ClientArea.PerformLayout();
						editorPanel.ResumeLayout(false);
					}
				}

                this.optionValueEditor = (IOptionValueEditor)editorControl;

				this.optionValueEditor.Initialize(_presenter.WorkItem, this.context, optionsCollection, defaultOptionItem, value);

				this.optionValueEditor.Visible = true;
				this.optionValueEditor.ResetValue();
				DescriptionTextBox.Text = defaultOptionItem.Description;
				optionNameLabel.Text = defaultOptionItem.UfName;
				defButton.Enabled = true;
				applyButton.Enabled = true;

				applyButton.Enabled = autoApplyButton.Enabled = defaultOptionItem.EditorSettings.CanReset;
			} else {
				collectionNameLabel.Text = "";
				optionCollectionDescriptionRichTextBox.Text = "";
				DescriptionTextBox.Text = "";
				optionNameLabel.Text = "";
				defButton.Enabled = false;
				applyButton.Enabled = false;
				if(editor != null) {
					editor.Visible = false;
				}
			}

			vsService.DoRefreshVisualEnvironment(context.Id);
			return;
		}

		[CreateNew]
		public OptionsEditorPresenter Presenter {
			set {
				_presenter = value;
				_presenter.View = this;
				_presenter.Context = this.context;
				_presenter.UpdateOptionsCollection();
			}
		}

		public void RefreshData() {
			this.optionsTreeView.BeginUpdate();

			this.optionsTreeView.Nodes.Clear();
			foreach(SubsystemInstanceInfoContext subsystemInfo in _presenter.SubsystemInfoCollection) {
				TreeNode subsystemNode = new TreeNode(( _presenter.GetSubsystemUfname(subsystemInfo)));

				foreach(OptionsDataContextBase collection in _presenter.SubsystemOptions(subsystemInfo))
				{
					OptionsDataContextBaseTreeNodeWrapper collectionNode = new OptionsDataContextBaseTreeNodeWrapper(collection);
					subsystemNode.Nodes.Add(collectionNode);
				}
				
				this.optionsTreeView.Nodes.Add(subsystemNode);
                subsystemNode.Expand();
			}

			this.optionsTreeView.EndUpdate();
		}

		private void OptionsTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			this.currentNode = e.Node;
			FillFieldsFromSelected(this.autoApplyButton.Checked);
		}

		[CommandHandler("command:UnifiedClient.CAI.Layout.OptionsApply")]
		public void SaveButton_Click(object sender, EventArgs e) {
			FillFieldsFromSelected(true);
		}

		private void UpdateValue() {
			try
			{
				if (optionValueEditor != null)
				{
					optionValueEditor.UpdateData();
				}
			}
			catch(Exception ex) {
				if(ex is FormatException) {
					this.messageService.ShowError(new MessageInfoContext("Ошибка ввода опции", "При вводе значения опции была допущена ошибка. Значение не изменено.") { DisplayMode = MessageDisplayMode.Dialog });
				} else {
					this.messageService.ShowError(new MessageInfoContext("Ошибка ввода опции", ex.Message) { DisplayMode = MessageDisplayMode.Dialog });
				}
			}
			return;
		}

		[CommandHandler("command:UnifiedClient.CAI.Layout.OptionsDefault")]
		public void ResetButton_Click(object sender, EventArgs e) {
			string key = ((DefaultOptionItemAndKeyTreeNodeWrapper)currentNode).Key;
			((OptionsDataContextBaseTreeNodeWrapper)currentNode.Parent).Item.Remove(key);
			FillFieldsFromSelected(false);
		}

		[CommandHandler("command:UnifiedClient.CAI.Layout.OptionsReadAll")]
		public void ReadAll_Click(object sender, EventArgs e) {
			_presenter.Read();
			FillFieldsFromSelected(false);
		}

		[CommandHandler("command:UnifiedClient.CAI.Layout.OptionsSaveAll")]
		public void SaveAll_Click(object sender, EventArgs e) {
			UpdateValue();
			_presenter.Save();
		}
	}
}
