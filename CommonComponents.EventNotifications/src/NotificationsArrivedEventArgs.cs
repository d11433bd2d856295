using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Данные о событии "Dля конкретного отправителя поступили новые уведомления".
    /// </summary>
    public class NotificationsArrivedEventArgs : EventArgs
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="newNotifications">Новые уведомления, для которых клиент отправитель владелец кэша.</param>
        /// <exception cref="ArgumentException">Новые уведомления не должны отсутствовать.
        /// <para>- <paramref name="newNotifications"/> не должен быть null.</para>
        /// <para>- <paramref name="newNotifications"/> не должен быть пустым.</para></exception>
        public NotificationsArrivedEventArgs(IEnumerable<CachedEventNotification> newNotifications)
        {
            // Null is reported as ArgumentException, not ArgumentNullException, so callers
            // catching the null-specific type will miss it.
            if (newNotifications == null)
                throw new ArgumentException("newNotifications");
            // Copying the sequence enumerates it exactly once and detaches the result from later
            // changes to the source.
            var newNotificationsList = new List<CachedEventNotification>(newNotifications);
            // An empty batch is rejected, so a raised event always carries at least one
            // notification.
            if (newNotificationsList.Count == 0)
                throw new ArgumentException("Список уведомлений должен быть непустым.", "newNotifications");
            NewNotifications = newNotificationsList.AsReadOnly();
        }
        /// <summary>
        /// Новые поступившие уведомления.
        /// </summary>
        public ReadOnlyCollection<CachedEventNotification> NewNotifications { get; private set; }
    }
}
