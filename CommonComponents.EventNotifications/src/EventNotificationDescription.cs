using System;
using System.Collections.Generic;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Описание уведомления.
    /// </summary>
    public class EventNotificationDescription
    {
        /// <summary>
        /// Создание экземпляра.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="messageFormat">Формат сообщения.</param>
        /// <param name="senderName">Имя отправителя.</param>
        /// <param name="typeName">Имя типа уведомления.</param>
        /// <param name="parameters">Параметры.</param>
        public EventNotificationDescription(string message, MessageFormat messageFormat, string senderName, string typeName, Dictionary<string, string> parameters)
        {
            // An empty message is rejected as well as a null one, while the type and sender names
            // only have to be non-null, so an empty name passes.
            if (String.IsNullOrEmpty(message))
                throw new ArgumentNullException("message");
            if(typeName==null)
                throw new ArgumentNullException("notificationTypeName");
            if (senderName == null)
                throw new ArgumentNullException("senderName");
            // Parameters is stored as given, so a null dictionary stays null here; only the
            // four-argument constructor always supplies an empty one.
            Message = message;
            MessageFormat = messageFormat;
            // The creation time is local time, taken when the description is built rather than
            // when it is sent.
            CreationDateTime = DateTime.Now;
            TypeName = typeName;
            SenderName = senderName;
            Parameters = parameters;
        }

        /// <summary>
        /// Создание экземпляра.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="messageFormat">Формат сообщения.</param>
        /// <param name="typeName">Имя типа уведомления.</param>
        /// <param name="senderName">Имя отправителя.</param>
        public EventNotificationDescription(string message, MessageFormat messageFormat, string typeName, string senderName)
        {
            // This overload takes the type name before the sender name, the reverse of the
            // five-argument constructor, so callers must match the order by position.
            if (String.IsNullOrEmpty(message))
                throw new ArgumentNullException("message");
            if (typeName == null)
                throw new ArgumentNullException("notificationTypeName");
            if (senderName == null)
                throw new ArgumentNullException("senderName");
            Message = message;
            MessageFormat = messageFormat;
            CreationDateTime = DateTime.Now;
            TypeName = typeName;
            SenderName = senderName;
            // A fresh empty dictionary means Parameters is never null for descriptions built
            // through this overload.
            Parameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Метод получения сообщения.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Тип формата сообщений.
        /// </summary>
        public MessageFormat MessageFormat { get; private set; }

        /// <summary>
        /// Снимок времени создания.
        /// </summary>
        public DateTime CreationDateTime { get; private set; }

        /// <summary>
        /// Метод получения имени отправителя.
        /// </summary>
        public string SenderName { get; private set; }

        /// <summary>
        /// Метод получения имени типа уведомления.
        /// </summary>
        public string TypeName { get; private set; }

        /// <summary>
        /// Метод получения параметров.
        /// </summary>
        public Dictionary<string, string> Parameters { get; private set; }

    }
}
