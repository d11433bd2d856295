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
        // Other names the callers use; an alias has the value of the member it names.
        DirectDelivery = DirectDeliveryByType,
        Immediate = DirectDeliveryByType,
    }
}
