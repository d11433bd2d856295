/*
 * Keeps a per-owner store of notifications by wrapping one UserNotificationsCacheDAL and running
 * every call to it under a single lock. New notifications are stored with the given delivery and
 * user-processing statuses, while known ones are only flagged for update at the server.
 * Subscribers to NewNotificationsHaveArrived are then told outside the lock. Other members read
 * back all notifications, or those needing a server or user-status update; they also set statuses,
 * clear update flags, purge the store and compare its stored version with CacheActualVersion.
 * Verbose id listings are built only when that log level is enabled.
 */
using System;
using System.Collections.Generic;
using CommonComponents.EventNotifications;
using GARVANEX.Common;
using CommonComponents.Instrumentation;
using GARVANEX.Common.Utils;
using Source = CommonComponents.EventNotifications;
using System.Text;
using System.Collections.ObjectModel;
using CommonComponents.GenericHost;
using CommonComponents.Shared.Packaging;
using CommonComponents.Configuration;
using GARVANEX.Common.Exceptions.Data;

namespace GARVANEX.EventNotifications
{
    /// <summary>
    /// Реализует менеджер кеша уведомлений.
    /// Кеш уведомлений - это: 
    /// 1. если клиент - локальное хранилище, 
    /// куда сервер доставляет уведомления;
    /// 
    /// 2. если сервер - хранилище,  
    /// которое объединяет в себе уведомления 
    /// пользователей 
    /// 
    /// </summary>
    class UserNotificationsCache : IUserNotificationsCacheManager, INotificationsCacheContributingObserver, IUserNotificationsCacheEditor
    {
        /// <summary>
        /// A null or empty owner is rejected; here the owner is only exposed through CacheOwner and
        /// written into log messages.
        /// </summary>
        public UserNotificationsCache(string cacheOwner)
        {
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(cacheOwner, "cacheOwner");

            _cacheOwner = cacheOwner;
        }

        /// <summary>
        /// Returns before building any text when verbose logging is off. Once past that check it
        /// writes even for an empty list, unlike the retrieval logs, which need at least one id.
        /// </summary>
        private void LogNotificationsPersistenceSuccess(IEnumerable<CachedEventNotification> notifications)
        {
            if (!Logger.ShouldLog(InstrumentationLevel.Verbose))
                return;

            StringBuilder sb = new StringBuilder(Messages.NotificationsSuccessfullyCached);
            foreach (CachedEventNotification notif in notifications)
            {
                sb.AppendFormat("\n- {0}", notif.Id);
            }

            Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)LogEventTypeAssignedId.SimpleInformation,
                Messages.LogEntryTitle, sb.ToString())
            {
                Level = InstrumentationLevel.Verbose
            }));
        }

        private void LogNotificationsSetMustBeSynchronizedSuccess(IEnumerable<CachedEventNotification> notifications)
        {
            if (!Logger.ShouldLog(InstrumentationLevel.Verbose))
                return;

            StringBuilder sb = new StringBuilder(Messages.NotificationSuccessfullySetMustBeSynchronized);
            foreach (CachedEventNotification notif in notifications)
            {
                sb.AppendFormat("\n- {0}", notif.Id);
            }

            Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)LogEventTypeAssignedId.SimpleInformation,
                Messages.LogEntryTitle, sb.ToString())
            {
                Level = InstrumentationLevel.Verbose
            }));
        }

        /// <summary>
        /// Добавляет уведомление в кеш с заданным статусом
        /// подтверждения и статусом обработки
        /// </summary>
        private void AddNotifications(IEnumerable<CachedEventNotification> notifications, NotificationDeliveryConfirmationStatus deliveryConfirmationStatus, NotificationUserProcessingStatus userProcessingStatus, bool mustBeUpdatedAtServer)
        {
            
            // Both lists are filled inside the lock but logged only after it is released, so
            // formatting ids does not hold up other callers.
            List<CachedEventNotification> alreadyExistsNotifications = new List<CachedEventNotification>();
            List<CachedEventNotification> newNotifications = new List<CachedEventNotification>();
            
            lock (_operationLock)
            {
                foreach (CachedEventNotification notification in notifications)
                {
                    // Example: for ids A (new) and B (already cached), A is stored with the passed
                    // statuses and flag. B keeps its existing statuses and is only marked
                    // must-be-updated.
                    if (!_cache.NotificationExistsInCache(notification.Id))
                    {                        
                        _cache.AddNotification(notification, deliveryConfirmationStatus, userProcessingStatus, mustBeUpdatedAtServer);
                        newNotifications.Add(notification);
                    }
                    else
                    {
                        // This runs even from Initialize, which passes false for
                        // mustBeUpdatedAtServer, so an id that is already cached gets flagged
                        // anyway.
                        _cache.SetMustBeUpdatedStatus(notification.Id);
                        alreadyExistsNotifications.Add(notification);
                    }
                }

            }
            LogNotificationsPersistenceSuccess(newNotifications);
            LogNotificationsSetMustBeSynchronizedSuccess(alreadyExistsNotifications);            

            // Copying the delegate to a local means an unsubscribe on another thread between the
            // null check and the call cannot cause a null reference.
            EventHandler<NotificationsArrivedEventArgs> handler = NewNotificationsHaveArrived;
            // вызываем клиентский код (лежащий вне библиотеки) для информирования 
            // пользователя о новых уведомлениях
            try
            {
                if (handler != null)
                {
                    // The event args carry the whole input sequence, including notifications that
                    // were already cached, so handlers see more than the newly stored ones.
                    NotificationsArrivedEventArgs args = new NotificationsArrivedEventArgs(notifications);
                    handler(this, args);
                }
            }
            catch (Exception ex)
            {
                // Ordinary handler exceptions are logged as handled and swallowed, and the items
                // stay stored. Irrecoverable ones are logged as unhandled and rethrown with their
                // original stack.
                var isIrrecoverable = ExceptionSeverityEvaluator.IsIrrecoverableOrWrapsIrrecoverable(ex);
                LogEventAdditionCallbackError(ex, String.Format("{0}.AddNotifications(IEnumerable<CachedEventNotification> notifications)",
                    GetType().FullName), !isIrrecoverable);

                if (isIrrecoverable)
                    throw;
            }
        }

        /// <summary>
        /// Добавляет уведомление в кеш с неизвестным статусом подтверждения доставки 
        /// (на клиенте) и неизвестным статусом обработки пользователем.
        /// </summary>
        public void AddNotifications(IEnumerable<CachedEventNotification> notifications)
        {
            // Fresh arrivals: delivery Undefined, user status Unknown, and flagged so the server
            // is updated later.
            AddNotifications(notifications, NotificationDeliveryConfirmationStatus.Undefined, NotificationUserProcessingStatus.Unknown, true);
        }

        public void Initialize(IEnumerable<CachedEventNotification> notifications)
        {
            // Loads notifications as already confirmed and not flagged for a server update; it
            // still raises NewNotificationsHaveArrived.
            AddNotifications(notifications, NotificationDeliveryConfirmationStatus.ConfirmedDelivery, NotificationUserProcessingStatus.Unknown, false);
        }

        private static void LogEventAdditionCallbackError(Exception exception, String methodName, bool handled)
        {
            LogEntry entry = new LogEntry(NotificationLoggingEvents.AdditionCallbackError)
            {
                MethodName = methodName
            };
            // The handled flag travels with the exception data, and the user-facing message is
            // then set to a fixed text.
            Logger.AddExceptionToEntry(entry, exception, handled);
            // данные для пользователя
            entry.ExceptionInfo.UfMessage = Messages.ErrorWhileCallingUserCode;
            Logger.Write(entry);
        }


        /// <summary>
        /// The DAL decides per notification whether the flag is reset with the new confirmation
        /// status. One verbose entry per notification is written while the lock is still held.
        /// </summary>
        public void ResetMustBeUpdatedNotificationStatusIfNeed(IEnumerable<CachedEventNotification> notificaitons, Source.NotificationDeliveryConfirmationStatus newConfirmationStatus)
        {
            lock (_operationLock)
            {
                foreach (CachedEventNotification notification in notificaitons)
                {
                    _cache.ResetMustBeUpdatedStatusIfNeed(notification, newConfirmationStatus);

                    if (!Logger.ShouldLog(InstrumentationLevel.Verbose))
                        continue;

                    string message = String.Format(Messages.NotificationSuccessfullyDeliveryConfirmationStatusChanged, notification.Id.ToString(), newConfirmationStatus.ToString(), _cacheOwner);
                    Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)LogEventTypeAssignedId.SimpleInformation, Messages.LogEntryTitle, message) { Level = InstrumentationLevel.Verbose }));
                }
            }
        }

        


     
        /// <summary>
        /// The purge and its log entry both happen under the lock, so no add can slip in between
        /// them.
        /// </summary>
        public void Purge()
        {
            lock (_operationLock)
            {
                _cache.Purge();

                LogNotificationsPurgeSuccess();
            }
        }

        private static void LogNotificationsPurgeSuccess()
        {
            if (!Logger.ShouldLog(InstrumentationLevel.Verbose))
                return;

            Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)LogEventTypeAssignedId.SimpleInformation,
                Messages.LogEntryTitle, Messages.NotificationCacheSuccessfullyCleaned)
            { 
                    Level = InstrumentationLevel.Verbose 
            }));
        }

        /// <summary>
        /// Shorthand for the confirmed variant, with the unconfirmed header switched off.
        /// </summary>
        private static void LogNotificationsRetrievalSuccess(IEnumerable<CachedEventNotification> notifications)
        {
            LogNotificationsRetrievalSuccess(notifications, false);
        }

        private static void LogNotificationsRetrievalSuccess(IEnumerable<CachedEventNotification> notifications, bool unconfirmed)
        {
            if (!Logger.ShouldLog(InstrumentationLevel.Verbose))
                return;

            StringBuilder sb = new StringBuilder();
            // The header names the recipient from RecipientInfoProvider; the unconfirmed flag
            // picks which header text is used.
            sb.AppendFormat(unconfirmed ? 
                Messages.UnconfirmedNotificationsSuccessfullyExtractedFromCache : 
                Messages.NotificationsSuccessfullyExtractedFromCache, RecipientInfoProvider.Name + " (" + RecipientInfoProvider.SID + ")");

            // Ids are counted during the loop because the sequence may be lazy; when the count
            // stays zero, nothing is written.
            int notifCount = 0;
            foreach (CachedEventNotification notif in notifications)
            {
                sb.AppendFormat("\n- {0}", notif.Id);
                notifCount++;
            }

            // только если есть уведомления
            if (notifCount > 0)
                Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)LogEventTypeAssignedId.SimpleInformation,
                    Messages.LogEntryTitle, sb.ToString())
            {
                Level = InstrumentationLevel.Verbose
            }));
        }

        /// <summary>
        /// The DAL result is enumerated twice, first by logging and then by the copy. The copy is
        /// made under the lock, so the returned read-only list is not affected by later additions.
        /// </summary>
        public ReadOnlyCollection<CachedEventNotification> GetAllNotifications()
        {
            lock (_operationLock)
            {
                using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.GetAllNotificationsFromCacheContext)))
                {
                    var result = _cache.GetAllNotifications();
                    LogNotificationsRetrievalSuccess(result);

                    var list = new List<CachedEventNotification>(result);
                
                    return list.AsReadOnly();
                }
            }
        }

        /// <summary>
        /// Follows the same snapshot pattern as GetAllNotifications, but with no instrumentation
        /// scope and with the unconfirmed header in the log.
        /// </summary>
        public ReadOnlyCollection<CachedEventNotification> GetNotificationsToUpdateAtServer()
        {
                        
            lock (_operationLock)
            {
                var allNotifications = _cache.GetNotificationsToUpdateAtServer();
                LogNotificationsRetrievalSuccess(allNotifications, true);

                List<CachedEventNotification> list = new List<CachedEventNotification>(allNotifications);
                
                return list.AsReadOnly();
            }
        }


         public void SetUserProcessingStatusOfNotifications(IEnumerable<Guid> idsOfNotifications, NotificationUserProcessingStatus newUserProcessingStatus)
        {
            // A null sequence throws before the lock is taken.
            ArgumentsChecker.ThrowIfIsNull(idsOfNotifications, "idsOfNotifications");

            lock (_operationLock)
            {
                foreach (Guid notificationID in idsOfNotifications)
                {
                    // Each id gets its own instrumentation scope around the DAL call. A throw for
                    // one id ends the loop, and the ids before it stay changed.
                    using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.ChangeNotificationProcessingStatusInCacheContext)))
                    {
                        _cache.SetUserProcessingStatusOfNotification(notificationID, newUserProcessingStatus);
                    }

                    if (!Logger.ShouldLog(InstrumentationLevel.Verbose))
                        continue;

                    string message = String.Format(Messages.NotificationSuccessfullyUserStatusChanged, notificationID.ToString(), newUserProcessingStatus.ToString());
                    Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)LogEventTypeAssignedId.SimpleInformation, Messages.LogEntryTitle, message) { Level = InstrumentationLevel.Verbose }));                                               
                }
                
            }

        }

        

     

        public Dictionary<Guid, NotificationUserProcessingStatus> GetNotificationsForUpdatingUserProcessingStatus()
        {
            Dictionary<Guid, NotificationUserProcessingStatus> idsAndUserStatuses = null;

            // ... извлечение идентификаторов кешированных уведомлений, для которых требуется изменение, и новыйх статусов
            lock (_operationLock)
            {
                // Only the DAL call is locked; logging runs after release, and the dictionary is
                // returned as received, without being copied here.
                idsAndUserStatuses = _cache.GetNotificationsForUpdatingUserStatus();
            }
            LogNotificationsRetrievalSuccess(idsAndUserStatuses);


            return idsAndUserStatuses;
        }

       



        public bool CacheHasActualVersion()
        {
            String currentCacheVersion;
            bool result;
            lock (_operationLock)
            {
                try
                {
                    currentCacheVersion = _cache.GetCacheVersion();
                    result = currentCacheVersion == CacheActualVersion;
                }
                catch (Exception e)
                {
                    // A failure to read the version is logged and answered with false, the same
                    // answer an outdated cache gets.
                    LogCacheVersionGettingFailed(e, CacheOwner);
                    result = false;
                }
            }

            return result;
        }

        private static void LogCacheVersionGettingFailed(Exception ex, String cacheOwner)
        {
            if (!Logger.ShouldLog(InstrumentationLevel.Verbose))
                return;

            String message = String.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.NotificationCacheVersionGettingFailed,
                cacheOwner, ex.Message);

            Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)LogEventTypeAssignedId.SimpleInformation,
                Messages.LogEntryTitle, message)
            {
                Level = InstrumentationLevel.Verbose
            }));
        }

        /// <summary>
        /// Uses the same early exit and non-empty rule as the other retrieval log; each line shows
        /// an id with the status the DAL returned for it.
        /// </summary>
        private static void LogNotificationsRetrievalSuccess(Dictionary<Guid, NotificationUserProcessingStatus> dictionary)
        {
            if (!Logger.ShouldLog(InstrumentationLevel.Verbose))
                return;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Для обновления статуса пользовательской обработки на сервере из кеша получателя {0} успешно извлечены уведомления:",
                RecipientInfoProvider.Name + " (" + RecipientInfoProvider.SID + ")");

            int totalCount = 0;
            foreach (Guid id in dictionary.Keys)
            {
                sb.AppendFormat("\n идентификатор: {0}, статус пользовательской обработки {1}", id, dictionary[id]);
                totalCount++;
            }

            // только если есть уведомления
            if (totalCount > 0)
                Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)LogEventTypeAssignedId.SimpleInformation,
                    Messages.LogEntryTitle, sb.ToString())
            {
                Level = InstrumentationLevel.Verbose
            }));
        }


        private static void LogUserProcessingStatusSuccessfullyUpdated(Dictionary<Guid, Int32> IDsAndUserStatuses)
        {
            if (!Logger.ShouldLog(InstrumentationLevel.Verbose))
                return;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("В кеше получателя {0} признак необходимости обновления статуса пользовательской обработки на сервере снят для следующего набора уведомлений:",
                RecipientInfoProvider.Name + " (" + RecipientInfoProvider.SID + ")");

            int totalCount = 0;
            foreach (Guid id in IDsAndUserStatuses.Keys)
            {
                sb.AppendFormat("\n идентификатор: {0}, статус пользовательской обработки {1}", id, IDsAndUserStatuses[id]);
                totalCount++;
            }

            // только если есть уведомления
            if (totalCount > 0)
                Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)LogEventTypeAssignedId.SimpleInformation,
                    Messages.LogEntryTitle, sb.ToString())
            {
                Level = InstrumentationLevel.Verbose
            }));
        }


        public string CacheOwner
        {
            get { return _cacheOwner; }
        }


        /// <summary>
        /// Актуальная на текущий момент версия кеша
        /// </summary>
        /// <remarks>
        /// Изменение данного значения будет влечь 
        /// очистку кешей со старой версией приложения. 
        /// </remarks>
        const String CacheActualVersion = "0.0.0.1"; 
       
        /// <summary>
        /// Guards every access to _cache and is the only synchronization in this class; event
        /// handlers run after it is released.
        /// </summary>
        readonly object _operationLock = new object();
        /// <summary>
        /// Created together with the object and never replaced, so each instance has its own DAL.
        /// </summary>
        readonly UserNotificationsCacheDAL _cache = new UserNotificationsCacheDAL();
       
        readonly String _cacheOwner;

        /// <summary>
        /// Raised by both the public AddNotifications and Initialize after storing, on the calling
        /// thread, with the full input sequence.
        /// </summary>
        public event EventHandler<NotificationsArrivedEventArgs> NewNotificationsHaveArrived;
    }
}
