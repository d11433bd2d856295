using System;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Контракт на отправителя.
    /// </summary>
    [Serializable]
    public class SenderContract
    {
        /// <summary>
        /// Neither name is checked here; the type is marked Serializable for transfer.
        /// </summary>
        public SenderContract(string name,string friendlyName)
        {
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
