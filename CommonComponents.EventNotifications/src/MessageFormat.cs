namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Формат сообщения.
    /// </summary>
    public enum MessageFormat
    {
        /// <summary>
        /// Обычный текст.
        /// </summary>
        RegularText = 0,
    }
}
