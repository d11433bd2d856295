namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Вид задачи получателя.
    /// </summary>
    public enum KindOfRecipientTask
    {
        /// <summary>
        /// По умолчанию.
        /// </summary>
        Default = 0,
    }
}
