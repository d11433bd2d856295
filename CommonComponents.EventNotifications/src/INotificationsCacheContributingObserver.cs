using System;
using System.Security.Principal;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommonComponents.Communication;

namespace CommonComponents.EventNotifications
{

    /// <summary>
    /// Интерфейс объекта вносящего вклад в кэширования сообщений, но ответств.
    /// </summary>
    public interface INotificationsCacheContributingObserver
    {
        /// <summary>
        /// Получить все уведомления, которые хранятся в кэше.
        /// </summary>
        /// <exception cref="NotificationServerOperationFault">Ошибка выполнения операции серверной компонентой.</exception>
        /// <returns>Уведомления.</returns>
        ReadOnlyCollection<CachedEventNotification> GetAllNotifications();

        /// <summary>
        /// Установить статус пользовательской обработки нескольким уведомлениям.
        /// </summary>
        /// <param name="idsOfNotifications">Id сообщений у которых обновляется статус.</param>
        /// <param name="newUserProcessingStatus">Новый статус пользовательской обработки.</param>
        void SetUserProcessingStatusOfNotifications(IEnumerable<Guid> idsOfNotifications, NotificationUserProcessingStatus newUserProcessingStatus);
        /// <summary>
        /// Случилось событие "Dля конкретного отправителя поступили новые уведомления".
        /// </summary>
        event EventHandler<NotificationsArrivedEventArgs> NewNotificationsHaveArrived;
        /// <summary>
        /// Владелец кэша.
        /// </summary>
        string CacheOwner { get; }
    }
}
