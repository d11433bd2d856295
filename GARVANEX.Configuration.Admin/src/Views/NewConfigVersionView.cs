/*
 * Implements a composite UI view for importing a new configuration version from an XML descriptor
 * file. The user picks a file with the "..." button, which has the presenter load and validate it,
 * fills the form fields and enables the ribbon's Import button. The Import command then reloads
 * the same file, passes it and the changeset comment to the presenter, closes the view and starts
 * the changeset editing scenario. The ribbon tab, the Import button and its command publisher are
 * built lazily the first time the smart part info is requested.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.WinForms;
using Infragistics.Win.Misc;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.SubsystemProvider;
using GARVANEX.Configuration.Admin.Services;
using GARVANEX.Configuration.Server.Admin;
using Infragistics.Win;
using CommonComponents.Uc.Infrastructure.Interface;
using GARVANEX.Configuration.Admin.Entities;
using CommonComponents.Uc.Infrastructure.Interface.UI;
using System.Linq;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using GARVANEX.Configuration.Library;
using CommonComponents.Instrumentation;
using GARVANEX.Common.Services;
using CommonComponents.Shared;

namespace GARVANEX.Configuration.Admin.Views
{
	/// <summary>
	/// Composite UI view whose presenter is injected and linked back to it through the Presenter
	/// property.
	/// </summary>
	[SmartPart]
	public class NewConfigVersionView : System.Windows.Forms.UserControl, ISmartPartInfoProvider
	{		
		NewConfigVersionViewPresenter _presenter;
		
		public static readonly Guid Id = new Guid("331A17E0-6FD5-407a-B6E0-58CED840977B");

		LocalSmartPartInfo _spi;

		object _spi_lock = new object();

		public NewConfigVersionView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The setter also assigns the presenter's View, so the presenter can reach this view as
		/// soon as it is injected.
		/// </summary>
		[CreateNew]
		public NewConfigVersionViewPresenter Presenter
		{
			get { return this._presenter; }
			set { this._presenter = value; this._presenter.View = this; }
		}


		/// <summary>
		/// Resolved from the presenter's WorkItem on each access, so Presenter must already be
		/// injected.
		/// </summary>
		private IUcMessageService UcMessageService
		{
			get
			{
				return Presenter.WorkItem.Services.Get<IUcMessageService>(true);
			}
		}

		private IUcCommandService UcCommandService
		{
			get
			{
				return Presenter.WorkItem.Services.Get<IUcCommandService>(true);
			}
		}

		/// <summary>
		/// Double-checked lazy creation. The first access builds the ribbon and registers the
		/// Import publisher, which needs Presenter.WorkItem, so it must not be read before
		/// injection.
		/// </summary>
		internal LocalSmartPartInfo SmartPartInfo
		{
			get
			{
				if (_spi == null)
					lock (_spi_lock)
					{
						if (_spi == null)
						{
							_spi = new LocalSmartPartInfo(Id);
							_spi.PresentationContext.WindowTitle = "Импорт новой версии конфигурации";
							var tab = InitializeRibbonMenu(_spi.PresentationContext);

							// Makes the configuration tab built just above the active ribbon tab
							// for this view.
							_spi.PresentationContext.ActiveMenuTab = tab.ItemName;
						}
					}
				return _spi;
			}
		}
		
		/// <summary>
		/// Builds one tab containing one group with a single Import button, which starts disabled
		/// until a file has been loaded successfully.
		/// </summary>
		private UcRibbonTabContext InitializeRibbonMenu(PresentationContext presentationContext)
		{
			presentationContext.ResourceManagerName = "RecourceManager: GARVANEX.Configuration.Admin";

			var configurationTab = new UcRibbonTabContext(presentationContext, "configurationTab")
			{
				Text = "Конфигурация"
			};

			var mainGroup = configurationTab.AddGroup("mainGroup");
			mainGroup.Text = "Конфигурация";

			var importContext = new UcRibbonButtonToolContext(presentationContext, "btnImport", "Import")
			{
				Text = "Создать",
				LargeImageName = "disk_blue_ok",
				SmallImageName = "saveHS",
				Enabled = false
			};
			
			mainGroup.ToolList.AddRange(new[] { new UcRibbonToolInstanceSettings(importContext.ItemName, UcRibbonToolSize.Large) { IsFirstInGroup = true } });

			// The button context is added to the collection here, which is the collection
			// GetRibbonTools searches later when enabling it.
			presentationContext.UiVisualizationCollection.AddRange(new VisualizationElementBase[] { importContext, configurationTab });

			// The command name comes from the button context and is the name the Import command
			// handler below is bound to.
			RegisterCommandPublisher(importContext.CommandName);

			return configurationTab;
		}

		private IEnumerable<UcRibbonToolContext> GetRibbonTools()
		{
			var tools = SmartPartInfo.PresentationContext.UiVisualizationCollection.OfType<UcRibbonToolContext>();
			return tools;
		}

		private UcRibbonToolContext FindRibbonTool(string toolName)
		{
			var tools = GetRibbonTools();
			// Matches by substring and takes the first hit, returning null when no tool name
			// contains the text.
			return tools.FirstOrDefault(tool => tool.ItemName.Contains(toolName));
		}
		
		private void RegisterCommandPublisher(string commandName)
		{
			var registeredPublishers = UcCommandService.GetRegisteredPublishers(Presenter.WorkItem, commandName);
			//Если не был зарегистрирован паблишер для этой команды, то регистрируем
			if ((registeredPublishers == null) || (registeredPublishers.Count == 0))
				UcCommandService.RegisterPublishers(Presenter.WorkItem, commandName, commandName, CommandNodeHandlerPublisherType.Local);
		}

		#region ISmartPartInfoProvider Members

		/// <summary>
		/// For example, asking for ISmartPartInfo returns the local info because its type is
		/// assignable, while an unrelated type yields null.
		/// </summary>
		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			if (smartPartInfoType.IsAssignableFrom(SmartPartInfo.GetType()))
				return SmartPartInfo;
			return null;
		}

		#endregion

		private void btnOpenFile_Click( object sender, System.EventArgs e )
		{
			var result = this.openFileDialog1.ShowDialog(this.FindForm());
			if ( result != DialogResult.OK )
				return;

			var fileName = openFileDialog1.FileName;

			try
			{
				var configVersion = Presenter.LoadConfigVersionFromFile( fileName );

				string message;
				// A failed validation does not block the import; the warning lets the user
				// continue by answering Yes.
				var isValid = Presenter.IsValidNewConfigVersion( configVersion, out message );

				if ( !isValid )
				{
					var messageText = "В выбранном для импорта файле новой версии найдена ошибка.";
					if ( !string.IsNullOrEmpty( message ) )
						messageText = messageText + Environment.NewLine + message;

					messageText = messageText + Environment.NewLine + "Выполнить импорт новой версии конфигурации?";

					var res = System.Windows.Forms.MessageBox.Show( this, messageText, "Предупреждение", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning );
					if ( res == System.Windows.Forms.DialogResult.No )
						return;
				}

				this.txtFile.Text = fileName;
				this.txtDeveloperDescription.Text = configVersion.Description;
				// Prefills the changeset comment with the version date formatted as
				// day.month.year, which the user can still edit before importing.
				this.txtChangesetDescription.Text = string.Format( "Новая версия конфигурации ({0:dd.MM.yyyy})", configVersion.VersionDate );
				// Enabling the tool alone does not redraw the ribbon; the visual state refresh for
				// this presentation context applies the change.
				FindRibbonTool("btnImport").Enabled = true;
				Presenter.WorkItem.Services.Get<IUcVisualStateService>(true).DoRefreshVisualEnvironment(SmartPartInfo.PresentationContext.Id);
			}
			catch ( Exception ex )
			{
				// Any load or validation exception is logged and reported, and the form fields and
				// Import button keep their earlier state.
				CommonComponents.Instrumentation.Logger.Write(new LogEntry(ConfigurationLoggingEvents.UnexpectedError) { Level = InstrumentationLevel.Normal }.AddMethodName().AddException(ex));
				string message = "В выбранном для импорта файле обнаружены несоответствия текущему формату данных для файла-описателя версии конфигурации." + Environment.NewLine + "Возможно выбран неверный файл для импорта." + Environment.NewLine + "Для успешного импорта необходимо выбрать корректный файл-описатель версии конфигурации.";
				System.Windows.Forms.MessageBox.Show( this, message, "Предупреждение", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
				return;
			}
		}

		[CommandHandler( "Import" )]
		public void ImportCommandHandler(object sender, EventArgs e)
		{
			// The path comes from the read-only field that only the file dialog handler sets, so
			// the file is read again from disk rather than reused from selection.
			var fileName = this.txtFile.Text.Trim();
			var descripiton = this.txtChangesetDescription.Text.Trim();

			try
			{
				var configVersion = Presenter.LoadConfigVersionFromFile( fileName );
				// Order matters: the view is closed only after a successful import, and the
				// changeset editor is started only after that.
				Presenter.Import( configVersion, descripiton );
				Presenter.CloseView();

				Presenter.WorkItem.Services.Get<RunScenarioService>(true).RunEditChangeset();
			}
			catch ( Exception ex )
			{
				// On failure the view stays open and the exception text is appended to the
				// message.
				var messageInfoContext = new MessageInfoContext("Внимание", "Невозможно выполнить операцию.\n" + ex.Message, MessageCategory.Exclamation);
				UcMessageService.ShowExclamation(messageInfoContext);
			}
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.txtChangesetDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtDeveloperDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.btnOpenFile = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.txtFile = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.txtChangesetDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDeveloperDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.AutoSize = true;
			this.ultraLabel4.Location = new System.Drawing.Point(15, 194);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(201, 14);
			this.ultraLabel4.TabIndex = 8;
			this.ultraLabel4.Text = "Комментарий для набора изменений";
			// 
			// txtChangesetDescription
			// 
			this.txtChangesetDescription.Location = new System.Drawing.Point(17, 214);
			this.txtChangesetDescription.Name = "txtChangesetDescription";
			this.txtChangesetDescription.Size = new System.Drawing.Size(461, 21);
			this.txtChangesetDescription.TabIndex = 7;
			// 
			// txtDeveloperDescription
			// 
			this.txtDeveloperDescription.Location = new System.Drawing.Point(17, 96);
			this.txtDeveloperDescription.Multiline = true;
			this.txtDeveloperDescription.Name = "txtDeveloperDescription";
			this.txtDeveloperDescription.ReadOnly = true;
			this.txtDeveloperDescription.Size = new System.Drawing.Size(461, 74);
			this.txtDeveloperDescription.TabIndex = 4;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(15, 76);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(131, 14);
			this.ultraLabel2.TabIndex = 3;
			this.ultraLabel2.Text = "Описание новой версии";
			// 
			// btnOpenFile
			// 
			this.btnOpenFile.Location = new System.Drawing.Point(484, 38);
			this.btnOpenFile.Name = "btnOpenFile";
			this.btnOpenFile.Size = new System.Drawing.Size(26, 23);
			this.btnOpenFile.TabIndex = 2;
			this.btnOpenFile.Text = "...";
			this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(15, 19);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(313, 14);
			this.ultraLabel1.TabIndex = 1;
			this.ultraLabel1.Text = "Файл-описатель новой версии конфигурационных данных";
			// 
			// txtFile
			// 
			this.txtFile.Location = new System.Drawing.Point(17, 39);
			this.txtFile.Name = "txtFile";
			this.txtFile.ReadOnly = true;
			this.txtFile.Size = new System.Drawing.Size(461, 21);
			this.txtFile.TabIndex = 0;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.AddExtension = false;
			this.openFileDialog1.Filter = "Файлы XML|*.xml|Все файлы|*.*";
			this.openFileDialog1.Title = "Файл-описатель новой версии конфигурации";
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
			this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
			this.ultraGroupBox1.Controls.Add(this.txtChangesetDescription);
			this.ultraGroupBox1.Controls.Add(this.txtFile);
			this.ultraGroupBox1.Controls.Add(this.txtDeveloperDescription);
			this.ultraGroupBox1.Controls.Add(this.btnOpenFile);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
			this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(530, 275);
			this.ultraGroupBox1.TabIndex = 5;
			// 
			// NewConfigVersionView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(530, 275);
			this.Controls.Add(this.ultraGroupBox1);
			this.Name = "NewConfigVersionView";
			this.Size = new System.Drawing.Size(530, 275);
			((System.ComponentModel.ISupportInitialize)(this.txtChangesetDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDeveloperDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout( false );
			this.ultraGroupBox1.PerformLayout();
			this.ResumeLayout( false );

		}

		private UltraTextEditor txtDeveloperDescription;
		private UltraLabel ultraLabel2;
		private UltraButton btnOpenFile;
		private UltraLabel ultraLabel1;
		private UltraTextEditor txtFile;
		private UltraLabel ultraLabel4;
		private UltraTextEditor txtChangesetDescription;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private UltraGroupBox ultraGroupBox1;		
		/// <summary>
		/// Container disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
	}
}
