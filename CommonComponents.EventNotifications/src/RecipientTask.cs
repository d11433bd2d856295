namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// A recipient task names the subsystem and node a notification is meant for; it mirrors
    /// RecipientTaskContract field for field.
    /// </summary>
    public class RecipientTask
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RecipientTask(string name, string friendlyName, string subsystemName, string nodePublicName, string parameterName)
        {
            // Values are stored without checks, so any of them may be null or empty.
            Name = name;
            FriendlyName = friendlyName;
            SubsystemName = subsystemName;
            NodePublicName = nodePublicName;
            ParameterName = parameterName;
        }

        /// <summary>
        /// Имя задачи уведомления.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Человекопонятное имя задачи уведомления.
        /// </summary>
        public string FriendlyName { get; private set; }

        /// <summary>
        /// Системное имя подсистемы, к которой предназначено сообщение.
        /// </summary>
        public string SubsystemName { get; private set; }

        /// <summary>
        /// Имя узла.
        /// </summary>
        public string NodePublicName { get; private set; }

        /// <summary>
        /// Имя параметра.
        /// </summary>
        public string ParameterName { get; private set; }
    }
}
