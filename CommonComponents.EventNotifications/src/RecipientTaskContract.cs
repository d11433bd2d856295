using System;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Контракт на задачу для уведомления.
    /// </summary>
    [Serializable]
    public class RecipientTaskContract
    {
        /// <summary>
        /// Values are stored without checks; the type is marked Serializable so it can cross
        /// process boundaries.
        /// </summary>
        public RecipientTaskContract(string name, string friendlyName, string subsystemName, string nodePublicName, string parameterName)
        {
            Name = name;
            FriendlyName = friendlyName;
            SubsystemName = subsystemName;
            NodePublicName = nodePublicName;
            ParameterName = parameterName;
        }

        /// <summary>
        /// Имя задачи.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Отображаемое имя задачи.
        /// </summary>
        public string FriendlyName { get; private set; }

        /// <summary>
        /// Имя подсистемы.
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
