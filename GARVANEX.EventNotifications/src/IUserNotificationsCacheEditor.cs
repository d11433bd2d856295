using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommonComponents.EventNotifications;

namespace GARVANEX.EventNotifications
{
    /// <summary>
    /// Интерфейс, через который осуществляется изменение экземпляра хранилища уведомлений.
    /// </summary>
    interface IUserNotificationsCacheEditor
    {
        /// <summary>
        /// Добавляет уведомления в хранилище.
        /// </summary>
        /// <param name="notifications">Уведомления для добавления.</param>
        void AddNotifications(IEnumerable<CachedEventNotification> notifications);

        /// <summary>
        /// Инициализирует хранилище указанными уведомлениями.
        /// </summary>
        /// <param name="notifications">Изначальные уведомления.</param>
        void Initialize(IEnumerable<CachedEventNotification> notifications);

        /// <summary>
        /// Sets the confirmation status of the given notifications to the new value when the store
        /// considers an update necessary.
        /// </summary>
        void ResetMustBeUpdatedNotificationStatusIfNeed(IEnumerable<CachedEventNotification> notificaitons,
                                                        NotificationDeliveryConfirmationStatus newConfirmationStatus);

        /// <summary>
        /// Очищает хранилище уведомлений.
        /// </summary>
        void Purge();

        /// <summary>
        /// Return list of the cached notifications that have delivery confirmation.
        /// </summary>
        /// <returns>List of notifications.</returns>
        ReadOnlyCollection<CachedEventNotification> GetNotificationsToUpdateAtServer();

        /// <summary>
        /// Проверяет, актуальна ли версия хранилища, то есть - совпадает в реальном хранилище и эталоне 
        /// (хранящемся в оболочке) версии схемы таблиц и хранимых процедур.
        /// </summary>
        /// <returns>True если версия таблиц хранилища совпадает с версией эталонного хранилища.</returns>
        bool CacheHasActualVersion();
    }
}
