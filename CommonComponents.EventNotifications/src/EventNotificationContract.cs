using System;
using System.Collections.Generic;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Описание уведомления для клиентов агрегата событий.
    /// </summary>
    [Serializable]
    public class EventNotificationContract
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="id">ID уведомления.</param>
        /// <param name="message">Сообщение.</param>
        /// <param name="messageFormat">Формат сообщения.</param>
        /// <param name="creatonDateTime">Время создания сообщения.</param>
        /// <param name="senderName">Имя отправителя.</param>
        /// <param name="typeName">Тип уведомления.</param>
        /// <param name="parameters">Параметры.</param>
        public EventNotificationContract(Guid id, string message, MessageFormat messageFormat,
            DateTime creatonDateTime, string senderName, string typeName, Dictionary<string, string> parameters)
        {
            // Fields are stored without checks; this transfer form carries no recipient tasks,
            // friendly names or user processing status.
            Id = id;
            Message = message;
            MessageFormat = messageFormat;
            CreationDateTime = creatonDateTime;
            SenderName = senderName;
            TypeName = typeName;
            // The parameters dictionary is passed by reference, not copied.
            Parameters = parameters;
        }

        /// <summary>
        /// Получить Id уведомления.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Получить текст сообщения.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Получить формат сообщения.
        /// </summary>
        public MessageFormat MessageFormat { get; private set; }

        /// <summary>
        /// Получить время создания сообщения.
        /// </summary>
        public DateTime CreationDateTime { get;private set; }

        /// <summary>
        /// Получить имя отправителя.
        /// </summary>
        public string SenderName { get; private set; }

        /// <summary>
        /// Получить имя типа.
        /// </summary>
        public string TypeName { get; private set; }

        /// <summary>
        /// Получить параметры.
        /// </summary>
        public Dictionary<string, string> Parameters { get; private set; }
    }
}
