using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using CommonComponents.EventNotifications;

namespace GARVANEX.EventNotifications.CM.Interfaces
{
	/// <summary>
	/// Абстракция представления списка уведомлений, доступных для пользователя.
	/// </summary>
	public interface INotificationsListView
	{
		/// <summary>
		/// Загруза всех уведомлений, доступных для просмотра.
		/// </summary>
		/// <param name="notifications">Уведомления.</param>
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification="It should be... read only.")]
		void LoadAllNotifications(ReadOnlyCollection<CachedEventNotification> notifications);

		/// <summary>
		/// Добавление новых уведомлений, доступных для просмотра.
		/// </summary>
		/// <param name="notifications">Уведомления.</param>
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "It should be... read only.")]
		void AddNewNotifications(ReadOnlyCollection<CachedEventNotification> notifications);
		
		/// <summary>
		/// Разрешение/Запрет выполнения операций.
		/// </summary>
		/// <param name="enabled">Флаг, показывающий отработку операций по всем уведомлениям из представления.</param>
		void EnableOperations(bool enabled);
	}
}
