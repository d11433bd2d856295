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
    }
}
