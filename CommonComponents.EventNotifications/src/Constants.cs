namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Класс констант.
    /// </summary>
    public sealed class Constants
    {
        /// <summary>
        /// Пространство имен для контрактов.
        /// </summary>
        public const string ContractsNamespace = "http://www.notifications-vendor.example/Contracts/EventNotifications";
    }
}
