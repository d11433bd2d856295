/*
 * Drives the notification details view and runs recipient tasks attached to the notification it
 * shows. When the view is ready, the presenter hands it the Notification that was assigned
 * beforehand. A task run first reads the task's parameter from the notification's parameters. It
 * then checks the target subsystem and its published navigation node, and finally executes that
 * node. Any failed step stops the run and shows one modal error naming the task. Services are
 * fetched from the WorkItem on each access rather than held in fields.
 */
using System;
using CommonComponents.EventNotifications;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using GARVANEX.EventNotifications.CM.Resources;
using GARVANEX.EventNotifications.CM.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using IWindowsManagerService = CommonComponents.Uc.Infrastructure.Interface.Services.IWindowsManagerService;

namespace GARVANEX.EventNotifications.CM.Views
{
	public class NotificationInfoViewPresenter : CommonComponents.Uc.Infrastructure.Interface.Presenter<GARVANEX.EventNotifications.CM.Interfaces.INotificationInfoView>
	{
		#region Properties
		public override void OnViewReady()
		{
			// Notification must be set before the view becomes ready, since it is handed to the
			// view here, before the base handler runs.
			base.View.LoadNotificationInfo(Notification);
			base.OnViewReady();
		}

		public CachedEventNotification Notification
		{
			get;
			set;
		}

		#endregion 

		/// <summary>
		/// Запуск задачи над рассылкой.
		/// </summary>
		/// <param name="task">Задача над рассылкой.</param>
		public void RunRecipientTask(RecipientTask task)
		{
			IDataContext executionContext;

			// A parameter that cannot be read, or that comes back null, ends the run with the
			// error message before any subsystem is queried.
			bool result = TryGetRecipientTaskParameter(task, out executionContext);

			if (!result)
			{
			    ShowMessage(task.FriendlyName);
                return;
			}
            
            var navigationNodeExecutionPack = new NavigationNodeExecutingPack()
            {
                SubsystemIntegrationName = task.SubsystemName,
                NodePublicName = task.NodePublicName,
                ExecutionContext = executionContext,
                ResultContext = new DataContext(),
            };

            // Each check below shows the same message and returns, so the message alone does not
            // tell which stage failed.
            if (!UcSubsystemIntegrationService.HasSubsystem(navigationNodeExecutionPack.SubsystemIntegrationName))
            {
                ShowMessage(task.FriendlyName);
                return;
            }

            if (
                !UcSubsystemIntegrationService.HasPublishedNavigationNode(
                    navigationNodeExecutionPack.SubsystemIntegrationName, navigationNodeExecutionPack.NodePublicName))
            {
                ShowMessage(task.FriendlyName);
                return;
            }


            if (!UcSubsystemIntegrationService.TryExecuteNavigationNode(navigationNodeExecutionPack))
            {
                ShowMessage(task.FriendlyName);
                return;
            }
		}

		#region Helpers
		/// <summary>
		/// Проверяет, является ли данное окно "активным".
		/// </summary>
		/// <returns><c>true</c> если является, <c>false</c> в противном случае.</returns>
		public bool IfIsActiveWindows()
		{
			// Returns false when no window is active; otherwise it is true only if the active id
			// equals this view's presentation context id.
			Guid activeWindowIdentifier = Guid.Empty;
			if (!WindowsManagerService.TryGetActive(out activeWindowIdentifier))
			{
				return false;
			}
			
			return activeWindowIdentifier == View.SmartPartInfo.PresentationContext.Id;
		}

		#region Параметры
		/// <summary>
		/// Получение параметра задачи на рассылке.
		/// </summary>
		/// <param name="task">Задача над рассылкой.</param>
		/// <param name="dataContext">Параметры задачи над рассылкой.</param>
		private bool TryGetRecipientTaskParameter(RecipientTask task, out IDataContext dataContext)
		{
			dataContext = null;

			try
			{
				// Exceptions here are logged with the method name and not rethrown; dataContext
				// then stays null, so the method returns false.
				dataContext = NotificationHelper.GetRecipientTaskParameter(this.Notification.Parameters, task.ParameterName);
			}
			catch (Exception)
			{
				var template = NotificationLoggingEvents.ClientRecipientTaskParameterGettingError;
				
				var entry = new LogEntry(template);
				entry = Logger.AddMethodNameToEntry(entry);

				Logger.Write(entry);
			}

			return (dataContext != null);
		}
		#endregion

		#region Сообщения

		private void ShowMessage(string taskFriendlyName)
		{
			var messageContext = new MessageInfoContext();

			// Both texts are resource format strings that take the task's friendly name as their
			// only argument.
			messageContext.Caption = string.Format(Messages.RecipientTaskRunningErrorMessageTitle, taskFriendlyName);
			messageContext.Message = string.Format(Messages.RecipientTaskError, taskFriendlyName);
			
			// The error is shown in a modal window outside the taskbar and is not saved to the
			// client log.
			messageContext.SaveToClientLog = false;
			messageContext.Category = MessageCategory.Error;
			messageContext.DisplayMode = MessageDisplayMode.ModalWindow;
			messageContext.ShowInTaskBar = false;
			
			MessageService.Show(messageContext);
		}
		#endregion
		#endregion 

		#region Services
		private IUcSubsystemIntegrationService UcSubsystemIntegrationService
		{
			get { return WorkItem.Services.Get<IUcSubsystemIntegrationService>(true); }
		}

        public IUcMessageService MessageService
        {
            get { return WorkItem.Services.Get<IUcMessageService>(true); }   
        }

		private IWindowsManagerService WindowsManagerService
		{
			get { return WorkItem.Services.Get<IWindowsManagerService>(true); }
		}
		#endregion
	}
}
