namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Способ доставки уведомления.
    /// </summary>
    public enum NotificationDeliveryMethod
    {
        /// <summary>
        /// Прямая доставка по типу.
        /// </summary>
        DirectDeliveryByType = 0,
    }
}
