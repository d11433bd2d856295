namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    /// <summary>
    /// Тип сообщения, сгенерированного в результате проверки конфигурации сервера уведомлений
    /// </summary>
    public enum ValidationMessageKind
    {
        /// <summary>
        /// Severity of a message, from lowest to highest.
        /// </summary>
        Information,
        Warning,
        Error
    }
}
