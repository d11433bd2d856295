namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Отправитель(локальный клиент).
    /// </summary>
    public class Sender
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="name">Имя отправителя.</param>
        /// <param name="friendlyName">Отображаемое имя отправителя.</param>
        public Sender(string name, string friendlyName)
        {
            // Neither name is checked, so a null or empty value is kept as is.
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
