/*
 * Connects the notification list view to the host's per-user notification cache. OnViewReady looks
 * up the cache service, subscribes to new arrivals and queues a background load of everything
 * cached. Status changes and window opening go to the cache and the windows manager on the calling
 * thread, and each failure is shown in a modal error message instead of being thrown. Open
 * notification windows are tracked in _openedWindows, so opening one again activates the existing
 * window and deleting a notification closes its window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Forms;
using CommonComponents.EventNotifications;
using CommonComponents.Instrumentation;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using GARVANEX.EventNotifications.CM.Interfaces;
using GARVANEX.EventNotifications.CM.Resources;
using GARVANEX.EventNotifications.CM.Services;
using Microsoft.Practices.CompositeUI;

namespace GARVANEX.EventNotifications.CM.Views
{
	/// <summary>
	/// Presenter списка уведомлений: читает кэш уведомлений пользователя (сервис хоста
	/// <see cref="INotificationsCacheContributingObserver"/>), меняет статусы и открывает окна уведомлений.
	/// </summary>
	public class NotificationsListViewPresenter : CommonComponents.Uc.Infrastructure.Interface.Presenter<INotificationsListView>
	{
		/// <summary>
		/// Stays null until OnViewReady runs, and stays null if the host provides no such service.
		/// </summary>
		private INotificationsCacheContributingObserver _cache;

		/// <summary>
		/// Окна открытых уведомлений: идентификатор уведомления → идентификатор окна.
		/// </summary>
		private readonly Dictionary<Guid, Guid> _openedWindows = new Dictionary<Guid, Guid>();

		public override void OnViewReady()
		{
			_cache = WorkItem.Services.Get<INotificationsCacheContributingObserver>();
			if (_cache == null)
			{
				// Без кэша монитора уведомлений список работает в автономном режиме.
				Logger.Write(Logger.AddMethodNameToEntry(new LogEntry(NotificationLoggingEvents.CacheObserverNotFound)));
				// In this case nothing is subscribed or loaded, and base.OnViewReady is not
				// called.
				View.EnableOperations(false);
				return;
			}

			// The subscription is made before the initial load is queued.
			_cache.NewNotificationsHaveArrived += (sender, e) => View.AddNewNotifications(e.NewNotifications);
			BeginGetAllNotifications();
			base.OnViewReady();
		}

		/// <summary>
		/// Читает все уведомления кэша вне потока интерфейса и загружает их в список в его потоке.
		/// </summary>
		public void BeginGetAllNotifications()
		{
			// The cast runs on the calling thread, and the view must be a WinForms Control or it
			// throws; BeginInvoke on it marshals the results back to the UI thread.
			Control view = (Control)View;
			ThreadPool.QueueUserWorkItem(state =>
			{
				try
				{
					ReadOnlyCollection<CachedEventNotification> notifications = _cache.GetAllNotifications();
					// BeginInvoke queues the load on the UI thread without blocking the pool
					// thread.
					view.BeginInvoke(new MethodInvoker(() => View.LoadAllNotifications(notifications)));
				}
				catch (Exception ex)
				{
					// The error message is marshalled to the UI thread as well, because it cannot
					// be shown from the pool thread.
					view.BeginInvoke(new MethodInvoker(() => ShowError(Messages.ErrorWhileGettingAllNotificationsFromLocalCache, ex)));
				}
			});
		}

		public void SetUserStatusDeleted(List<Guid> notificationsIds)
		{
			try
			{
				_cache.SetUserProcessingStatusOfNotifications(notificationsIds, NotificationUserProcessingStatus.Deleted);
			}
			catch (Exception ex)
			{
				ShowError(Messages.ErrorWhileSettingUserStatusToSelectedNotifications, ex);
			}

			// This block runs even if setting the status failed above.
			try
			{
				// Окна удалённых уведомлений закрываются.
				foreach (Guid id in notificationsIds)
				{
					Guid windowId;
					// Ids without an open window are skipped; the map entry is removed by the
					// window's OnUnload handler, not here.
					if (_openedWindows.TryGetValue(id, out windowId))
						WindowsManagerService.TryClose(windowId);
				}
			}
			catch (Exception ex)
			{
				ShowError(Messages.ErrorWhileClosingDeletedNotificationInfoView, ex);
			}
		}

		public void SetUserStatusProcessed(List<Guid> notificationsIds)
		{
			try
			{
				_cache.SetUserProcessingStatusOfNotifications(notificationsIds, NotificationUserProcessingStatus.Processed);
			}
			catch (Exception ex)
			{
				ShowError(Messages.ErrorWhileSettingUserStatusToSelectedNotifications, ex);
			}
		}

		/// <summary>
		/// Открывает окно каждого уведомления; уже открытое окно активируется.
		/// </summary>
		public void OpenNotificationsInfo(List<CachedEventNotification> notifications)
		{
			foreach (CachedEventNotification notification in notifications)
			{
				Guid windowId;
				if (_openedWindows.TryGetValue(notification.Id, out windowId))
				{
					WindowsManagerService.Activate(windowId);
					continue;
				}

				// Each window gets its own child WorkItem, so the window's parts can be terminated
				// together when it unloads.
				WorkItem childWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
				NotificationInfoView view = childWorkItem.SmartParts.AddNew<NotificationInfoView>();
				// The title and the ribbon of the window are built from the notification.
				view.Notification = notification;
				LocalSmartPartInfo smartPartInfo = view.SmartPartInfo;
				// The id is kept in a local, which the unload handler captures as the key to
				// remove.
				Guid notificationId = notification.Id;
				// The mapping is recorded before the window is shown.
				_openedWindows[notificationId] = smartPartInfo.PresentationContext.Id;
				smartPartInfo.OnUnload += (sender, e) =>
				{
					// Unloading removes the mapping and terminates the child WorkItem, so a later
					// open creates a new window.
					_openedWindows.Remove(notificationId);
					childWorkItem.Terminate();
				};
				WindowsManagerService.Show(smartPartInfo.PresentationContext, childWorkItem, view);
			}
		}

		/// <summary>
		/// Показывает всплывающее сообщение о каждом новом уведомлении.
		/// </summary>
		public void ShowNotificationsAddedAlerts(ReadOnlyCollection<CachedEventNotification> notifications)
		{
			// One alert is shown per notification, and an empty collection shows nothing.
			foreach (CachedEventNotification notification in notifications)
			{
				UcMessageService.Show(new MessageInfoContext
				{
					Caption = Messages.NewNotificationArrived,
					Message = NotificationMessageHelper.GetAlertMessage(notification),
					DisplayMode = MessageDisplayMode.ShowAlert,
					Category = MessageCategory.Info,
				});
			}
		}

		private void ShowError(string message, Exception ex)
		{
			UcMessageService.Show(new MessageInfoContext
			{
				Caption = Messages.LogEntryTitle,
				Message = message + Environment.NewLine + ex.Message,
				DisplayMode = MessageDisplayMode.ModalWindow,
				Category = MessageCategory.Error,
			});
		}

		private IWindowsManagerService WindowsManagerService
		{
			// The service is resolved on each access with true, so a missing windows manager fails
			// at the moment it is used.
			get { return WorkItem.Services.Get<IWindowsManagerService>(true); }
		}
	}
}
