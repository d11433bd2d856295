using System;
using System.Collections.Generic;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Контракт на сообщение полностью доставленное подсистеме.
    /// </summary>
    [Serializable]
    public class DeliveryEventNotificationContract
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public DeliveryEventNotificationContract(Guid id, string message, MessageFormat messageFormat, DateTime creatonDateTime,
            string senderName, string senderFriendlyName, RecipientTaskContract[] recipientTasks, string typeName,
            string typeFriendlyName, Dictionary<string, string> parameters)
        {
            // No argument is checked here, so null strings, null task arrays or null parameters
            // pass through unchanged.
            Id = id;
            Message = message;
            MessageFormat = messageFormat;
            CreationDateTime = creatonDateTime;
            SenderName = senderName;
            TypeName = typeName;
            Parameters = parameters;
            SenderFriendlyName = senderFriendlyName;
            TypeFriendlyName = typeFriendlyName;
            // The array is stored by reference, so later changes to its elements are visible
            // through this contract.
            RecipientTasks = recipientTasks;
            // A contract built without an explicit status always starts as NotProcessed.
            UserProcessingStatus = NotificationUserProcessingStatus.NotProcessed;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public DeliveryEventNotificationContract(Guid id, string message, MessageFormat messageFormat, DateTime creatonDateTime,
            string senderName, string senderFriendlyName, RecipientTaskContract[] recipientTasks, string typeName,
            string typeFriendlyName, Dictionary<string, string> parameters, NotificationUserProcessingStatus userProcessingStatus)
        {
            // This overload carries the user processing status as given, for notifications whose
            // status is already known.
            Id = id;
            Message = message;
            MessageFormat = messageFormat;
            CreationDateTime = creatonDateTime;
            SenderName = senderName;
            TypeName = typeName;
            Parameters = parameters;
            SenderFriendlyName = senderFriendlyName;
            TypeFriendlyName = typeFriendlyName;
            RecipientTasks = recipientTasks;
            UserProcessingStatus = userProcessingStatus;
        }

        /// <summary>
        /// Имя отправителя для отображения.
        /// </summary>
        public string SenderFriendlyName { get; private set; }
        /// <summary>
        /// Имя типа для отображения.
        /// </summary>
        public string TypeFriendlyName { get;private set; }
        /// <summary>
        /// Задачи для уведомления.
        /// </summary>
        public RecipientTaskContract[] RecipientTasks { get; private set; }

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
        public DateTime CreationDateTime { get; private set; }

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

        /// <summary>
        /// Получить статус пользовательской обработки.
        /// </summary>
        public NotificationUserProcessingStatus UserProcessingStatus { get; private set; }
    }
}
