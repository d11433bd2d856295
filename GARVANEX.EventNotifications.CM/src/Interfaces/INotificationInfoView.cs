/*
 * Declares the view contract for a window showing one cached notification, plus the smart part
 * info that identifies that window.
 */
using CommonComponents.EventNotifications;
using GARVANEX.EventNotifications.CM.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace GARVANEX.EventNotifications.CM.Interfaces
{
	public interface INotificationInfoView : ISmartPartInfoProvider
	{
		/// <summary>
		/// Загрузка данных уведомления.
		/// </summary>
		/// <param name="notification">Уведомление.</param>
		void LoadNotificationInfo(CachedEventNotification notification);

		/// <summary>
		/// The presenter matches this info's presentation context id against the active window id.
		/// </summary>
		LocalSmartPartInfo SmartPartInfo { get; }
	}
}
