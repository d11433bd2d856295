using System;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Информация о доставке.
    /// </summary>
    public struct NotificationDeliveryParameters
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="deliveryMethod">Способ доставки.</param>
        /// <param name="maximumDeliveryTime">Максимальное время доставки.</param>
        public NotificationDeliveryParameters(NotificationDeliveryMethod deliveryMethod,TimeSpan? maximumDeliveryTime)
        {
            // A null maximum delivery time is kept as null and means no limit is given.
            this.maximumDeliveryTime = maximumDeliveryTime;
            this.deliveryMethod = deliveryMethod;
        }

        /// <summary>
        /// The fields have no setters, so a value of this struct never changes after construction.
        /// </summary>
        private TimeSpan? maximumDeliveryTime;
        /// <summary>
        /// Максимальное время доставки.
        /// </summary>
        public TimeSpan? MaximumDeliveryTime
        {
            get { return maximumDeliveryTime; }
        }

        private NotificationDeliveryMethod deliveryMethod;
        /// <summary>
        /// Способ доставки.
        /// </summary>
        public NotificationDeliveryMethod DeliveryMethod
        {
            get { return deliveryMethod; }

        }
    }
}
