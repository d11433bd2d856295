using System;
using CommonComponents.EventNotifications;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Контракт готовности уведомления к регистрации.
    /// </summary>
    internal class EventNotificationReadyForRegistration
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="notificationDescription">Описание уведомления.</param>
        public EventNotificationReadyForRegistration(EventNotificationDescription notificationDescription)
        {
            // A null description is rejected before any id is assigned.
            if (notificationDescription == null)
                throw new ArgumentNullException("notificationDescription");
            NotificationDescription = notificationDescription;
            // Each wrapper gets a new Guid, so registering the same description twice yields two
            // distinct ids.
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Id.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Описание уведомления.
        /// </summary>
        public EventNotificationDescription NotificationDescription { get; private set; }

    }
}
