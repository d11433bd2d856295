using CommonComponents.Communication;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Отправитель уведомлений.
    /// </summary>
    public interface INotificationDispatcher
    {
        /// <summary>
        /// Отправить уведомление.
        /// </summary>
        /// <param name="notification">Уведомление.</param>
        void SendEventNotification(EventNotificationDescription notification);
    }

    /// <summary>
    /// Диспетчер типизированных уведомлений.
    /// </summary>
    internal interface ITypedNotificationDispatcher
    {
        /// <summary>
        /// Отправить уведомление, готовое к регистрации на сервере.
        /// </summary>
        /// <param name="notification">Уведомление.</param>
        void SendEventNotification(EventNotificationReadyForRegistration notification);

        /// <summary>
        /// Способ доставки, поддерживемый данным диспетчером.
        /// </summary>
        NotificationDeliveryMethod SupportedDeliveryMethod { get; }
    }
}
