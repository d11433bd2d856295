using System;
using System.Collections.Generic;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Кэшированное уведомление.
    /// </summary>
    public class CachedEventNotification
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="messageFormat">Формат сообщения.</param>
        /// <param name="recipientTasks">Задачи получателя.</param>
        /// <param name="id">Id уведомления.</param>
        /// <param name="userProcessingStatus">Статус уведомления.</param>
        /// <param name="creationDateTime">Время в которое пришло уведомление.</param>
        /// <param name="sender">Источик уведомления.</param>
        /// <param name="type">Тип уведомления.</param>
        /// <param name="parameters">Параметры.</param>
        internal CachedEventNotification(string message, MessageFormat messageFormat, List<RecipientTask> recipientTasks, Guid id,
            NotificationUserProcessingStatus userProcessingStatus, DateTime creationDateTime, Sender sender, NotificationType type,
            Dictionary<string, string> parameters)
        {
            // Only the status and creation time stay settable afterwards; every other field is
            // fixed by this constructor.
            UserProcessingStatus = userProcessingStatus;
            // Id should be unique within a cache, but nothing here enforces it.
            Id = id;
            Message = message;
            MessageFormat = messageFormat;
            // The list and dictionary are kept by reference, so changes made by the caller after
            // construction show through this object.
            RecipientTasks = recipientTasks;
            CreationDateTime = creationDateTime;
            Sender = sender;
            Type = type;
            Parameters = parameters;
        }

        /// <summary>
        /// Id уведомления.
        /// <remarks>В кэше не должно быть дублирующихся Id.</remarks>
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Сообщение уведомления.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Формат сообщения.
        /// </summary>
        public MessageFormat MessageFormat { get; private set; }

        /// <summary>
        /// Задачи для доставки.
        /// </summary>
        public List<RecipientTask> RecipientTasks { get; private set; }

        /// <summary>
        /// Статус уведомления для пользователя.
        /// </summary>
        public NotificationUserProcessingStatus UserProcessingStatus { get; set; }

        /// <summary>
        /// Время создания.
        /// </summary>
        public DateTime CreationDateTime { get; set; }

        /// <summary>
        /// Отправитель уведомления.
        /// </summary>
        public Sender Sender { get; private set; }

        /// <summary>
        /// Тип уведомления.
        /// </summary>
        public NotificationType Type { get; private set; }
        /// <summary>
        /// Параметры.
        /// </summary>
        public Dictionary<string, string> Parameters { get; private set; }
    }
}
