/*
 * Shows one cached event notification as read-only formatted text and builds a ribbon tab whose
 * "Tasks" popup holds one button per recipient task. The presenter is injected through the
 * Presenter setter, which links it back to this view, and Notification reads and writes through
 * that presenter, so the presenter must be set before SmartPartInfo or any notification-based
 * member is used. On Load the view calls the presenter's OnViewReady, and LoadNotificationInfo
 * fills the editor. A task button click arrives at the "execUserTask" command handler, which
 * recovers the task name from the tool key and asks the presenter to run the matching task.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using CommonComponents.EventNotifications;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.UI;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using GARVANEX.Common.Utils;
using GARVANEX.EventNotifications.CM.Interfaces;
using GARVANEX.EventNotifications.CM.Services;

namespace GARVANEX.EventNotifications.CM.Views
{
	/// <summary>
	/// Форма просмотра уведомления.
	/// </summary>
	public partial class NotificationInfoView : UserControl, INotificationInfoView, ISmartPartInfoProvider
	{
		private LocalSmartPartInfo _spi;
		private NotificationInfoViewPresenter _presenter;

		public NotificationInfoView()
		{
			InitializeComponent();
		}

		#region INotificationInfoView implementation

		public Guid Id
		{
			// Yields a different Guid on every read; SmartPartInfo reads it once when it is
			// created, so the cached info keeps that first value.
			get { return Guid.NewGuid(); }
		}

		private IUcCommandService UcCommandService
		{
			get { return Presenter.WorkItem.Services.Get<IUcCommandService>(true); }
		}

		private object _spi_lock = new object();

		public LocalSmartPartInfo SmartPartInfo
		{
			get
			{
				// Double-checked locking builds the info once. Building it reads Title and
				// ContainsTasks, which dereference the presenter's Notification.
				if (_spi == null)
				{
					lock (_spi_lock)
					{
						if (_spi == null)
						{
							_spi = new LocalSmartPartInfo(Id);
							_spi.PresentationContext.WindowTitle = Title;
							var tabContext = this.InitializeRibbonMenu(_spi.PresentationContext);
							_spi.PresentationContext.ActiveMenuTab = tabContext.ItemName;
						}
					}
				}
				return _spi;
			}
		}

		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			// Returns the cached info only when the requested type is LocalSmartPartInfo or a type
			// it can be assigned to; any other request gets null.
			if (smartPartInfoType.IsAssignableFrom(SmartPartInfo.GetType()))
			{
				return SmartPartInfo;
			}
			return null;
		}

		private bool ContainsTasks
		{
			// Decides both whether the popup is enabled and whether any task buttons are built;
			// with no tasks the popup is shown disabled and empty.
			get { return Notification.RecipientTasks.Count > 0; }
		}
		private string Title
		{
			get { return NotificationMessageHelper.GetNotificationInfoViewTitle(Notification); }
		}

		private UcRibbonTabContext InitializeRibbonMenu(PresentationContext presentationContext)
		{
			presentationContext.ResourceManagerName = "";

			var mainTab = new UcRibbonTabContext(presentationContext, "notificationTab") { Text = "Просмотр уведомления" };

			var taskGroup = mainTab.AddGroup("taskGroup");
			taskGroup.Text = "Задачи уведомления";
			var executeMenu = new UcRibbonPopupToolContext(presentationContext, "btnRefresh", "Refresh")
			                  	{
			                  		Text = "Задачи",
			                  		LargeImageName = "document_plain_48x48",
			                  		SmallImageName = "document_plain_16x16",
			                  		Enabled = ContainsTasks,
									};
			executeMenu.DropDownArrowStyle = UcRibbonDropDownArrowStyle.None;

			if(ContainsTasks)
			{
				var executeButtons = CreateTaskButtons(presentationContext);

				executeMenu.ToolList.AddRange(executeButtons);
			}
			
			// Places the popup in the group as a large tool that starts the group.
			taskGroup.ToolList.AddRange(new[] { new UcRibbonToolInstanceSettings(executeMenu.ItemName, UcRibbonToolSize.Large) { IsFirstInGroup = true } });

			presentationContext.UiVisualizationCollection.AddRange(new VisualizationElementBase[] { executeMenu, mainTab });

			return mainTab;
		}

		private List<UcRibbonToolInstanceSettings> CreateTaskButtons(PresentationContext presentationContext)
		{
			// Every button uses the task's Name as its item name and the shared "execUserTask"
			// command, so a click is told apart only by the tool key.
			var executeButtons = new List<UcRibbonToolInstanceSettings>(Notification.RecipientTasks.Count);

			UcRibbonButtonToolContext buttonTool;
			foreach (RecipientTask task in Notification.RecipientTasks)
			{
				buttonTool = new UcRibbonButtonToolContext(
					presentationContext, task.Name, "execUserTask")
				             	{
				             		Text = task.FriendlyName,
				             		ToolTipText = task.FriendlyName,
				             		LargeImageName = "document_plain_48x48",
				             		SmallImageName = "document_plain_16x16"
				             	};

				executeButtons.Add(buttonTool);
				presentationContext.UiVisualizationCollection.Add(buttonTool);
			}
			// Registered once after the loop, and only if the work item has no publisher for the
			// command yet, so a second view does not add a duplicate.
			RegisterCommandPublisher("execUserTask");

			return executeButtons;
		}

		private void RegisterCommandPublisher(string commandName)
		{
			var publishers = UcCommandService.GetRegisteredPublishers(Presenter.WorkItem, commandName); 
			if ((publishers == null) || 
				(publishers.Count == 0))
			{
				UcCommandService.RegisterPublishers(Presenter.WorkItem, commandName, commandName, CommandNodeHandlerPublisherType.Publisher);
			}
		}

		#endregion

		internal CachedEventNotification Notification
		{
			get { return _presenter.Notification; }
			set { _presenter.Notification = value; }
		}

		[CreateNew]
		public NotificationInfoViewPresenter Presenter
		{
			get { return _presenter; }
			set
			{
				_presenter = value;
				_presenter.View = (this);
			}
		}

		private void NotificationInfoView_Load(object sender, EventArgs e)
		{
			_presenter.OnViewReady();
		}

		#region INotificationInfoView implementation

		public void LoadNotificationInfo(CachedEventNotification notification)
		{
			ArgumentsChecker.ThrowIfIsNull(notification, "notification");
			teNotificationInfo.Value = NotificationMessageHelper.GetNotificationInfoViewText(notification);
		}

		#endregion

		#region Executing request

		[CommandHandler("execUserTask")]
		public void btnRunTask_Click(object sender, EventArgs e)
		{
			// Does nothing unless the presenter reports that this window is the active one.
			if (!Presenter.IfIsActiveWindows()) return;

			IDataContextItem eventArgsDataContextItem = null;
			(e as CommandNodeEventArgs).CallContext.TryGetItem("EventArgs", out eventArgsDataContextItem);
			string taskButtonKey = (eventArgsDataContextItem.ItemValue as Infragistics.Win.UltraWinToolbars.ToolClickEventArgs).Tool.Key;
			string taskName = GetTaskNameFromButtonKey(taskButtonKey);

			// Find yields null when no task name matches, and that null goes on to
			// RunRecipientTask.
			RecipientTask recipientTask = Notification.RecipientTasks.Find(tt =>
			                                                               tt.Name == taskName);
			Presenter.RunRecipientTask(recipientTask);
		}

		/// <summary>
		/// Takes the text between the first "[" and the first "]". For "x[task1]", start is 1, end
		/// is 7, length is 6, and Substring(2, 5) gives "task1".
		/// </summary>
		private string GetTaskNameFromButtonKey(string butttonKey)
		{
			int start = butttonKey.IndexOf("[");
			int end = butttonKey.IndexOf("]");
			int length = end - start;
			return butttonKey.Substring(start + 1, length - 1);
		}

		#endregion
	}
}
