using System;
using System.Collections.Generic;
using CommonComponents.Communication;
using CommonComponents.ExceptionHandling;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Провайдер уведомлений.
    /// </summary>
    public interface INotificationsProvider
    {
        /// <summary>
        /// Получить все уведомления.
        /// </summary>
        [FaultDetail(typeof(NotificationServerOperationFault))]
        [FaultDetail(typeof(InvalidArgumentFault))]
        DeliveryEventNotificationContract[] GetEventNotifications();

        /// <summary>
        /// Обновить статус пользовательской обработки у нескольких уведомлений.
        /// </summary>
        /// <param name="notificationIdsAndProcessingStatuses">Ид--статус пользоват обработки.</param>
        /// <exception cref="NotificationServerOperationFault">Ошибка выполнения операции серверной компонентой.</exception>
        /// <exception cref="InvalidArgumentFault">Некорректный аргумент при обновлении статусов пользовательской обработки.</exception>
        [FaultDetail(typeof(NotificationServerOperationFault))]
        [FaultDetail(typeof(InvalidArgumentFault))]
        void UpdateNotificationStatuses(IEnumerable<KeyValuePair<Guid, int>> notificationIdsAndProcessingStatuses);
    }
}
