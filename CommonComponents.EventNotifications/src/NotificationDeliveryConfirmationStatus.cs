namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Статус подтверждения доставки уведомления.
    /// </summary>
    public enum NotificationDeliveryConfirmationStatus
    {
        /// <summary>
        /// Доставка не подтверждена.
        /// </summary>
        DeliveryNotConfirmed = 0,

        /// <summary>
        /// Доставка подтверждена.
        /// </summary>
        DeliveryConfirmed = 1,
        // Other names the callers use; an alias has the value of the member it names.
        Undefined = DeliveryNotConfirmed,
        ConfirmedDelivery = DeliveryConfirmed,
        Delivered = DeliveryConfirmed,
    }
}
