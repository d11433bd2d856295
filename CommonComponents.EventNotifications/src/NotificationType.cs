namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Информация о типе.
    /// </summary>
    public class NotificationType
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="name">Имя типа.</param>
        /// <param name="friendlyName">Отображаемое имя типа.</param>
        public NotificationType(string name, string friendlyName)
        {
            // Both names are stored without checks.
            Name = name;
            FriendlyName = friendlyName;
        }
        /// <summary>
        /// Имя.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string FriendlyName { get; private set; }
    }
}
