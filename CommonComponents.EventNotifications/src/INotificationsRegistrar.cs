using CommonComponents.Communication;
using CommonComponents.ExceptionHandling;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Регистратор уведомлений.
    /// </summary>
    public interface INotificationsRegistrar
    {
        /// <summary>
        /// Зарегистрировать уведомление.
        /// </summary>
        /// <param name="notification">Уведомление.</param>
        /// <exception cref="NotificationServerOperationFault">Ошибка выполнения операции серверной компонентой.</exception>
        /// <exception cref="InvalidArgumentFault">Некорректный аргумент при регистрации.</exception>
        [FaultDetail(typeof(NotificationServerOperationFault))]
        [FaultDetail(typeof(InvalidArgumentFault))]
        void RegisterEventNotification(EventNotificationContract notification);
    }
}
