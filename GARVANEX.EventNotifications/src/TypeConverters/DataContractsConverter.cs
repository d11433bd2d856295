/*
 * Converts between notification objects and service data contracts. One method flattens an
 * EventNotificationReadyForRegistration and its description into an EventNotificationContract. The
 * other rebuilds delivered contracts as CachedEventNotification objects for the local cache.
 */
using CommonComponents.EventNotifications;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARVANEX.EventNotifications.TypeConverters
{
    static class DataContractsConverter
    {
        /// <summary>
        /// The Id comes from the wrapper object; every other field comes from its
        /// NotificationDescription.
        /// </summary>
        public static EventNotificationContract NotificationToContract(EventNotificationReadyForRegistration notification)
        {
            return new EventNotificationContract(notification.Id, notification.NotificationDescription.Message, notification.NotificationDescription.MessageFormat,
                                                 notification.NotificationDescription.CreationDateTime, notification.NotificationDescription.SenderName,
                                                 notification.NotificationDescription.TypeName, notification.NotificationDescription.Parameters);
        }

        /// <summary>
        /// Преобразующий метод. Данные, полученные из сервиса непосредственной доставки, упаковываются
        /// в класс CachedEventNotification, который будет помещен в локальное кэширующее хранилище.
        /// </summary>
        /// <param name="notifications">Уведомления, полученные из сервиса непосредственной доставки</param>
        /// <returns>Класс-контейнер, который поместится в кэширующее хранилище</returns>
        public static List<CachedEventNotification> CachedEventNotificationsFromContract(List<DeliveryEventNotificationContract> notifications)
        {
            //Инициализация списка с изначальным размером, равным числу событий
            List<CachedEventNotification> savedNotifications = new List<CachedEventNotification>(notifications.Count);

            // These locals are reused on each pass, but each pass assigns new objects to them.
            List<RecipientTask> recipientTasks;
            Sender sender;
            NotificationType type;
            foreach (var notification in notifications)
            {
                // A new list on each pass keeps every cached notification from sharing its
                // recipient task list with another.
                recipientTasks = new List<RecipientTask>();
                foreach (var rt in notification.RecipientTasks)
                {
                    recipientTasks.Add(new RecipientTask(rt.Name, rt.FriendlyName, rt.SubsystemName, rt.NodePublicName, rt.ParameterName));
                }
                sender = new Sender(notification.SenderName, notification.SenderFriendlyName);
                type = new NotificationType(notification.TypeName, notification.TypeFriendlyName);
                // Every converted notification starts with the Received status, whatever state it
                // had on the service side. The output keeps the input order.
                savedNotifications.Add(new CachedEventNotification(notification.Message, notification.MessageFormat, recipientTasks, notification.Id,
                    NotificationUserProcessingStatus.Received, notification.CreationDateTime, sender, type, notification.Parameters)); 
            }
            return savedNotifications;
        }
    }
}
