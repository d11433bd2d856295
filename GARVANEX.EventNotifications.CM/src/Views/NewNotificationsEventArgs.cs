/*
 * Event arguments that carry a read-only batch of new notifications; the batch is set once in the
 * constructor and cannot be replaced afterwards.
 */
using System;
using System.Collections.ObjectModel;
using CommonComponents.EventNotifications;

namespace GARVANEX.EventNotifications.CM.Views
{
	/// <summary>
	/// Новые уведомления, переданные в поток интерфейса списка.
	/// </summary>
	public class NewNotificationsEventArgs : EventArgs
	{
		public NewNotificationsEventArgs(ReadOnlyCollection<CachedEventNotification> notifications)
		{
			Notifications = notifications;
		}

		public ReadOnlyCollection<CachedEventNotification> Notifications { get; private set; }
	}
}
