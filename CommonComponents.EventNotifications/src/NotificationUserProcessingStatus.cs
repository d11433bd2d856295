namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Статус пользовательской обработки уведомления.
    /// </summary>
    public enum NotificationUserProcessingStatus
    {
        /// <summary>
        /// Не обработано.
        /// </summary>
        NotProcessed = 0,

        /// <summary>
        /// Обработано.
        /// </summary>
        Processed = 1,

        /// <summary>
        /// Удалено.
        /// </summary>
        Deleted = 2,
        // Other names the callers use; an alias has the value of the member it names.
        Unknown = NotProcessed,
        Received = NotProcessed,
    }
}
