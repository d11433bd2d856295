/*
 * Defines the log entry templates and instrumentation contexts that trace notification monitoring,
 * the user's notification cache, notification dispatch and recipient-group resolution. Every
 * template is built with the same two leading numbers, the Information event type and the shared
 * level field, and the templates differ only in their texts. Contexts for cache and monitoring
 * operations are static fields formatted once, when the class is first used. Dispatch and resolver
 * contexts are built per call from their arguments. CreateBeginEntry and CreateEndEntry turn any
 * context into log entries that carry its template and method name plus the begin or end message.
 * Static fields initialize top to bottom, so each field must stay below every field it reads.
 */
namespace GARVANEX.EventNotifications
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Text;

    using CommonComponents.EventNotifications;
    using CommonComponents.Instrumentation;

    /// <summary>
    /// Класс, инкапсулирующий код инструментирования модуля.
    /// Содержит описания событий, производимых сборкой и контекстов таким событий.
    /// </summary>
    internal static class InstrumentationHelper
    {
        /// <summary>
        /// Level passed to every template below during type initialization. It must stay declared
        /// above them, because a static field read before its own initializer runs still holds its
        /// default value. Reassigning it later does not change templates already built, since each
        /// one received the value when it was constructed.
        /// </summary>
        private static InstrumentationLevel InstrumentationLevel = InstrumentationLevel.Medium;

        /// <summary>
        /// Template for requests for new notifications, referenced by RetrieveNotificationsContext.
        /// Like the other templates, its two texts are identical.
        /// </summary>
        public static readonly LogEntryTemplate RetrieveNotificationsEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Запрос новых уведомлений для пользователя.",
            "Запрос новых уведомлений для пользователя.");

        /// <summary>
        /// Типизированное событие, описывающие установку для нескольких уведомлений из кеша
        /// пользователя статуса, указывающего на подтверждение приема уведомления. Данное
        /// событие может происходить при вызове метода
        /// <see cref="MonitoringModule.ConfirmDeliveryOfNotifications"/>.
        /// </summary>
        public static readonly LogEntryTemplate SetDeliveryStatusContextEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Установка статуса подтверждения доставки для уведомлений.",
            "Установка статуса подтверждения доставки для уведомлений.");

        /// <summary>
        /// Типизированное событие, описывающие получение из кеша пользователя уведомлений,
        /// доставка которых не подтверждена. Данное событие может происходить при вызове метода
        /// <see cref="MonitoringModule.GetCachedNotificationsForWhichDeliveryIsNotConfirmed"/>.
        /// </summary>
        public static readonly LogEntryTemplate GetUnconfirmedNotificationsEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Извлечение из кеша уведомлений со статусом «Доставка не подвтерждена».",
            "Извлечение из кеша уведомлений со статусом «Доставка не подвтерждена».");

        /// <summary>
        /// Типизированное событие, описывающие сохранение новых уведомлений в кеше. Данное
        /// событие может происходить при вызове метода
        /// <see cref="MonitoringModule.PersistNewNotificationsToCache"/>.
        /// </summary>
        public static readonly LogEntryTemplate PersistNewNotificationsToCacheEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Сохранение новых уведомлений в кеше уведомлений.",
            "Сохранение новых уведомлений в кеше уведомлений.");

        /// <summary>
        /// Типизированное событие, описывающие удаление пользователем уведомлений из кеша.
        /// Данное событие может происходить при вызове метода
        /// <see cref="MonitoringModule.CacheCleaningTimerCallback"/>.
        /// </summary>
        public static readonly LogEntryTemplate NotificationsCachePurgeEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Удаление из кеша уведомлений, помеченный пользователем на удаление.",
            "Удаление из кеша уведомлений, помеченный пользователем на удаление.");

        /// <summary>
        /// Типизированное событие, описывающие создание файла кеша, содержащего зашифрованные уведомления.
        /// Данное событие может происходить при вызове методов
        /// <see cref="MonitoringModule.CreateUserCacheFile"/>
        /// и <see cref="MonitoringModule.Initialize"/>.
        /// </summary>
        public static readonly LogEntryTemplate NotificationsCacheCreatingEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Создание кеша уведомлений.",
            "Создание кеша уведомлений.");

        /// <summary>
        /// Типизированное событие, описывающие получение всех уведомлений из кеша пользователя.
        /// Данное событие может происходить при вызове методов
        /// <see cref="UserNotificationsCache.GetAllNotifications"/>.
        /// </summary>
        public static readonly LogEntryTemplate GetAllNotificationsFromCacheEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Получение всех уведомлений из кеша пользователя.",
            "Получение всех уведомлений из кеша пользователя.");

        /// <summary>
        /// Типизированное событие, описывающие удаление пользователем уведомлений из кеша.
        /// Данное событие может происходить при вызове методов
        /// <see cref="UserNotificationsCache.SetUserProcessingStatusOfNotifications"/>.
        /// </summary>
        public static readonly LogEntryTemplate SetNotificationDeletedInCacheEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Изменение статуса пользовательской обработки уведомления.",
            "Изменение статуса пользовательской обработки уведомления.");

        /// <summary>
        /// Типизированное событие, описывающие авторизацию получателя уведомлений на стороне клиента.
        /// Данное событие может происходить при вызове метода
        /// <see cref="MonitoringModule.Authorize"/>.
        /// </summary>
        public static readonly LogEntryTemplate AuthorizeRecipientEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Авторизация получателя уведомлений на стороне клиента.",
            "Авторизация получателя уведомлений на стороне клиента.");

        /// <summary>
        /// Fixed context for the new-notifications request. The contexts from here down are mutable
        /// static fields shared by all callers, so assigning one replaces it for every later use.
        /// The template it references is declared above, so that reference is already set when this
        /// initializer runs.
        /// </summary>
        internal static InstrumentationContext RetrieveNotificationsContext = new InstrumentationContext
        {
            EventTemplate = RetrieveNotificationsEvent,
            BeginMessage = "Обращение к WCF-сервису: запрос новых уведомлений",
            EndMessage = "Обращение к WCF-сервису: запрос новых уведомлений",
            MethodName = "GARVANEX.EventNotifications.MonitoringModule.RetrieveNotifications"
        };

        /// <summary>
        /// Context for confirming delivery. Its begin and end messages are the same text, so both
        /// entries for one operation carry the same message.
        /// </summary>
        internal static InstrumentationContext SetDeliveryStatusContext = new InstrumentationContext
        {
            EventTemplate = SetDeliveryStatusContextEvent,
            BeginMessage = "Обращение к WCF-сервису: установка статуса подтверждения доставки для уведомлений",
            EndMessage = "Обращение к WCF-сервису: установка статуса подтверждения доставки для уведомлений",
            MethodName = "GARVANEX.EventNotifications.MonitoringModule.ConfirmDeliveryOfNotifications"
        };

        /// <summary>
        /// Reuses the delivery-confirmation template instead of having one of its own. Entries for
        /// status synchronization therefore share that template's settings and texts, and only the
        /// message and method name tell them apart.
        /// </summary>
        internal static InstrumentationContext SynchronizeUserProcessingStatusContext = new InstrumentationContext
        {
            EventTemplate = SetDeliveryStatusContextEvent,
            BeginMessage = "Обращение к WCF-сервису: обновление статуса пользовательской обработки уведомлений на сервере",
            EndMessage = "Обращение к WCF-сервису: обновление статуса пользовательской обработки уведомлений на сервере",
            MethodName = "GARVANEX.EventNotifications.MonitoringModule.SynchronizeUserStatus"
        };

        /// <summary>
        /// The recipient name is formatted into the message once, at type initialization, using the
        /// current UI culture. If the name provider returns a different value later, this context
        /// keeps the first one. The same holds for every name-bearing context below.
        /// </summary>
        internal static InstrumentationContext GetUnconfirmedNotificationsContext = new InstrumentationContext
        {
            EventTemplate = GetUnconfirmedNotificationsEvent,
            BeginMessage = string.Format(CultureInfo.CurrentUICulture, "Извлечение из кеша пользователя {0} тех уведомлений, доставка которых не подтверждена", RecipientInfoProvider.Name),
            EndMessage = string.Format(CultureInfo.CurrentUICulture, "Извлечение из кеша пользователя {0} тех уведомлений, доставка которых не подтверждена", RecipientInfoProvider.Name),
            MethodName = "GARVANEX.EventNotifications.MonitoringModule.GetCachedNotificationsForWhichDeliveryIsNotConfirmed"
        };

        /// <summary>
        /// Context for writing new notifications to the user's cache. Like the one above, the
        /// recipient name is fixed at the first use of the class.
        /// </summary>
        internal static InstrumentationContext PersistNewNotificationsToCacheContext = new InstrumentationContext
        {
            EventTemplate = PersistNewNotificationsToCacheEvent,
            BeginMessage = string.Format(CultureInfo.CurrentUICulture, "Запись новых уведомлений в кеш пользователя {0}", RecipientInfoProvider.Name),
            EndMessage = string.Format(CultureInfo.CurrentUICulture, "Запись новых уведомлений в кеш пользователя {0}", RecipientInfoProvider.Name),
            MethodName = "GARVANEX.EventNotifications.MonitoringModule.PersistNewNotificationsToCache"
        };

        /// <summary>
        /// Context for the timer callback that purges notifications the user marked for deletion,
        /// with the recipient name fixed at first use.
        /// </summary>
        internal static InstrumentationContext NotificationsCachePurgeContext = new InstrumentationContext
        {
            EventTemplate = NotificationsCachePurgeEvent,
            BeginMessage = string.Format(CultureInfo.CurrentUICulture, "Чистка кеша уведомлений пользователя {0}", RecipientInfoProvider.Name),
            EndMessage = string.Format(CultureInfo.CurrentUICulture, "Чистка кеша уведомлений пользователя {0}", RecipientInfoProvider.Name),
            MethodName = "GARVANEX.EventNotifications.MonitoringModule.CacheCleaningTimerCallback"
        };

        /// <summary>
        /// Calls the cache directory path method twice during type initialization, once for each
        /// message. If that call or the name lookup throws here, initialization of the whole class
        /// fails. Every later access to any of its members, not only to this context, then raises
        /// TypeInitializationException.
        /// </summary>
        internal static InstrumentationContext NotificationsCacheCreatingContext = new InstrumentationContext
        {
            EventTemplate = NotificationsCacheCreatingEvent,
            BeginMessage = string.Format(CultureInfo.CurrentUICulture, "Создание кеша получателя уведомлений {0} по адресу {1}", RecipientInfoProvider.Name, CurrentUserNotificationCachePathCreator.GetUserNotificationCacheDirectoryPath()),
            EndMessage = string.Format(CultureInfo.CurrentUICulture, "Создание кеша получателя уведомлений {0} по адресу {1}", RecipientInfoProvider.Name, CurrentUserNotificationCachePathCreator.GetUserNotificationCacheDirectoryPath()),
            MethodName = "GARVANEX.EventNotifications.MonitoringModule.CreateUserCacheFile"
        };

        /// <summary>
        /// Context for authorizing the notification recipient on the client side, with the
        /// recipient name fixed at first use.
        /// </summary>
        internal static InstrumentationContext AuthorizeRecipientContext = new InstrumentationContext
        {
            EventTemplate = AuthorizeRecipientEvent,
            BeginMessage = string.Format(CultureInfo.CurrentUICulture, "Авторизация получателя уведомлений {0}", RecipientInfoProvider.Name),
            EndMessage = string.Format(CultureInfo.CurrentUICulture, "Авторизация получателя уведомлений {0}", RecipientInfoProvider.Name),
            MethodName = "GARVANEX.EventNotifications.MonitoringModule.Authorize"
        };

        /// <summary>
        /// Context for reading all cached notifications not marked for deletion. Its method name
        /// points at the cache class rather than the monitoring module.
        /// </summary>
        internal static InstrumentationContext GetAllNotificationsFromCacheContext = new InstrumentationContext
        {
            EventTemplate = GetAllNotificationsFromCacheEvent,
            BeginMessage = string.Format(CultureInfo.CurrentUICulture, "Получение всех уведомлений из кеша пользователя {0}, не помеченных на удаление", RecipientInfoProvider.Name),
            EndMessage = string.Format(CultureInfo.CurrentUICulture, "Получение всех уведомлений из кеша пользователя {0}, не помеченных на удаление", RecipientInfoProvider.Name),
            MethodName = "GARVANEX.EventNotifications.UserNotificationsCache.GetAllNotifications"
        };

        /// <summary>
        /// Uses the template whose name speaks of deletion, but both its messages and that
        /// template's texts describe any change of user processing status.
        /// </summary>
        internal static InstrumentationContext ChangeNotificationProcessingStatusInCacheContext = new InstrumentationContext
        {
            EventTemplate = SetNotificationDeletedInCacheEvent,
            BeginMessage = string.Format(CultureInfo.CurrentUICulture, "Изменение статуса пользовательской обработки уведомления в кеше пользователя {0}", RecipientInfoProvider.Name),
            EndMessage = string.Format(CultureInfo.CurrentUICulture, "Изменение статуса пользовательской обработки уведомления в кеше пользователя {0}", RecipientInfoProvider.Name),
            MethodName = "GARVANEX.EventNotifications.UserNotificationsCache.SetUserProcessingStatusOfNotifications"
        };

        /// <summary>
        /// Типизированное событие, описывающие отправку Им единственного
        /// уведомления. Данное событие может происходить при вызове методов
        /// <see cref="DirectDeliveryNotificationDispatcher.SendEventNotification"/> и
        /// <see cref="DirectDeliveryNotificationDispatcher.SendMulticastEventNotification"/>.
        /// </summary>
        public static readonly LogEntryTemplate SendNotificationBySIDEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Отправка уведомления одному адресату.",
            "Отправка уведомления одному адресату.");

        /// <summary>
        /// Типизированное событие, описывающие отправку Им группе адресатов.
        /// Данное событие может происходить при вызове метода
        /// <see cref="DirectDeliveryNotificationDispatcher.SendMulticastEventNotification"/>.
        /// </summary>
        public static readonly LogEntryTemplate SendMulticastNotificationBySIDEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Отправка уведомления нескольким адресатам.",
            "Отправка уведомления нескольким адресатам.");

        /// <summary>
        /// Типизированное событие, описывающие отправку им адресатам уведомлений посредством указанного диспетчера уведомлений.
        /// Данное событие может происходить при вызове метода
        /// <see cref="NotificationDispatcher.SendEventNotification"/>.
        /// </summary>
        public static readonly LogEntryTemplate SendNotificationUsingTypedDispatcherEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Отправка уведомления.",
            "Отправка уведомления.");

        /// <summary>
        /// Типизированное событие, описывающие поиск типизированного диспетчера уведомлений.
        /// Данное событие может происходить при вызове метода
        /// <see cref="NotificationDispatcher.GetDispatcherOrThrow"/>.
        /// </summary>
        public static readonly LogEntryTemplate GetTypedDispatcherEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Поиск типизированного диспетчера уведомлений.",
            "Поиск типизированного диспетчера уведомлений.");

        /// <summary>
        /// Builds a new context on each call, so it reflects the given notification. The begin
        /// message carries the notification id and type name, while the end message is a fixed
        /// text. Formatting with a bare "{0}" leaves the message unchanged. A null notification, or
        /// one with a null description, fails with NullReferenceException while the message is
        /// built.
        /// </summary>
        internal static InstrumentationContext CreateSendEventNotificationContext(EventNotificationReadyForRegistration notification)
        {
            string message = CreateEventNotificationMessage(notification);
            InstrumentationContext context = new InstrumentationContext
            {
                EventTemplate = SendNotificationBySIDEvent,
                BeginMessage = string.Format("{0}", message),
                EndMessage = "Отправка нового уведомления",
                MethodName = "GARVANEX.EventNotifications.DirectDeliveryNotificationDispatcher.SendEventNotification"
            };

            return context;
        }

        /// <summary>
        /// Multicast counterpart: the begin message lists every recipient id and the delivery
        /// method. The recipient sequence is enumerated once, inside the message builder, before
        /// the context exists, so a lazily evaluated sequence runs its query at this point.
        /// </summary>
        internal static InstrumentationContext CreateSendMulticastEventNotificationContext(EventNotificationReadyForRegistration notification, IEnumerable<string> idsOfRecipients, NotificationDeliveryParameters deliveryParameters)
        {
            string message = CreateEventNotificationMessage(notification, idsOfRecipients, deliveryParameters);
            // Uses the multicast template, but its end message is the same fixed text as the
            // single send. Only the begin entry and the method name tell the two kinds apart.
            InstrumentationContext context = new InstrumentationContext
            {
                EventTemplate = SendMulticastNotificationBySIDEvent,
                BeginMessage = string.Format("{0}", message),
                EndMessage = "Отправка нового уведомления",
                MethodName = "GARVANEX.EventNotifications.DirectDeliveryNotificationDispatcher.SendMulticastEventNotification"
            };

            return context;
        }

        /// <summary>
        /// Context for looking up the dispatcher of a delivery method. Begin and end messages are
        /// the same text, formatted with the current culture because no format provider is passed.
        /// </summary>
        internal static InstrumentationContext CreateGetTypedDispatcherContext(string deliveryMethod)
        {
            string message = string.Format("Поиск типизированного диспетчера уведомлений. Способ доставки уведомлений: {0}", deliveryMethod);
            InstrumentationContext context = new InstrumentationContext
            {
                EventTemplate = GetTypedDispatcherEvent,
                BeginMessage = message,
                EndMessage = message,
                MethodName = "GARVANEX.EventNotifications.NotificationDispatcher.GetDispatcherOrThrow"
            };

            return context;
        }

        /// <summary>
        /// Context for sending through a dispatcher once it has been found. Dispatcher type and
        /// delivery method are inserted as given, and a null argument formats as an empty string.
        /// </summary>
        internal static InstrumentationContext CreateSendNotificationUsingTypedDispatcherContext(string dispatcherType, string deliveryMethod)
        {
            string message = string.Format("Отправка уведомления типизированным диспетчером уведомлений {0}, способ доставки уведомлений: {1}", dispatcherType, deliveryMethod);
            InstrumentationContext context = new InstrumentationContext
            {
                EventTemplate = SendNotificationUsingTypedDispatcherEvent,
                BeginMessage = message,
                EndMessage = message,
                MethodName = "GARVANEX.EventNotifications.NotificationDispatcher.SendEventNotification"
            };

            return context;
        }

        /// <summary>
        /// Типизированное событие, описывающие поиск резолвера групп адресатов уведомлений.
        /// Данное событие может происходить при вызове метода
        /// <see cref="NotificationDispatcher.GetResolverOrThrow"/>.
        /// </summary>
        public static readonly LogEntryTemplate GetResolverEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Поиск резолвера групп адресатов.",
            "Поиск резолвера групп адресатов.");

        /// <summary>
        /// Типизированное событие, описывающие сборку адресатов группы штатным резолвером групп
        /// адресатов. Данное событие может происходить при вызове метода
        /// <see cref="NotificationDispatcher.SendEventNotification"/>.
        /// </summary>
        public static readonly LogEntryTemplate ResolveGroupUsingFoundResolverEvent = new LogEntryTemplate(
            1,
            0,
            TraceEventType.Information,
            InstrumentationLevel,
            "Сбор адресатов группы.",
            "Сбор адресатов группы.");

        /// <summary>
        /// Context for looking up a recipient-group resolver by name. Begin and end messages are
        /// the same text.
        /// </summary>
        internal static InstrumentationContext CreateGetResolverContext(string resolverName)
        {
            string message = string.Format("Поиск резолвера групп адресатов уведомлений с именем: {0}", resolverName);
            InstrumentationContext context = new InstrumentationContext
            {
                EventTemplate = GetResolverEvent,
                BeginMessage = message,
                EndMessage = message,
                MethodName = "GARVANEX.EventNotifications.NotificationDispatcher.GetResolverOrThrow"
            };

            return context;
        }

        /// <summary>
        /// Context for collecting the members of a group with the named resolver. The group name
        /// comes first in the message and the resolver name second.
        /// </summary>
        internal static InstrumentationContext CreateResolveGroupContext(string groupName, string resolverName)
        {
            string message = string.Format("Сбор участников группы {0} с помощью резолвера групп адресатов под названием {1}", groupName, resolverName);
            InstrumentationContext context = new InstrumentationContext
            {
                EventTemplate = ResolveGroupUsingFoundResolverEvent,
                BeginMessage = message,
                EndMessage = message,
                MethodName = "GARVANEX.EventNotifications.NotificationDispatcher.SendMulticastEventNotification"
            };

            return context;
        }

        /// <summary>
        /// Creates the entry for the start of an operation: a new LogEntry from the context's
        /// template, carrying the begin message and method name. A null context fails with
        /// NullReferenceException.
        /// </summary>
        internal static LogEntry CreateBeginEntry(InstrumentationContext context)
        {
            return new LogEntry(context.EventTemplate)
            {
                Message = context.BeginMessage,
                MethodName = context.MethodName
            };
        }

        /// <summary>
        /// Counterpart of CreateBeginEntry that differs only in taking EndMessage. For contexts
        /// whose begin and end texts match, the two entries carry the same message.
        /// </summary>
        internal static LogEntry CreateEndEntry(InstrumentationContext context)
        {
            return new LogEntry(context.EventTemplate)
            {
                Message = context.EndMessage,
                MethodName = context.MethodName
            };
        }

        /// <summary>
        /// Single-recipient message with the notification id and type name, formatted with the
        /// current culture. It reads the description's type name, so the description must not be
        /// null.
        /// </summary>
        private static string CreateEventNotificationMessage(EventNotificationReadyForRegistration notification)
        {
            string message = string.Format(CultureInfo.CurrentCulture, "Отправка уведомления с идентификатором {0}, тип уведомления: {1}", notification.Id, notification.NotificationDescription.TypeName);

            return message;
        }

        /// <summary>
        /// Joins the recipient ids with commas and adds the notification id and delivery method.
        /// deliveryParameters must not be null. An empty recipient sequence leaves an empty
        /// recipient list in the message.
        /// </summary>
        private static string CreateEventNotificationMessage(EventNotificationReadyForRegistration notification, IEnumerable<string> idsOfRecipients, NotificationDeliveryParameters deliveryParameters)
        {
            StringBuilder recipientIdsStr = new StringBuilder();
            // Each id is appended with a trailing separator, which leaves one separator too many
            // after the last id. A null id contributes only the separator.
            foreach (string recipientId in idsOfRecipients)
            {
                recipientIdsStr.Append(recipientId + ", ");
            }

            // Drops the trailing separator. Example: ids "a" and "b" build "a, b, " of length 6;
            // index 4 holds ',', so removing two characters from there leaves "a, b". With no ids
            // the builder is empty and the length test skips the removal.
            if (recipientIdsStr.Length >= 2 && recipientIdsStr[recipientIdsStr.Length - 2] == ',')
            {
                recipientIdsStr.Remove(recipientIdsStr.Length - 2, 2);
            }

            // This message starts in lower case, unlike the single-recipient one. The delivery
            // method is the only delivery parameter it shows.
            StringBuilder message = new StringBuilder(string.Format("отправка уведомления с идентификатором {0} получателям {1}, параметры доставки: {2}", notification.Id, recipientIdsStr.ToString(), deliveryParameters.DeliveryMethod));

            return message.ToString();
        }

        /// <summary>
        /// Builds a multi-line notification description. The header and the id share the first
        /// line, then creation time, message text, message format and sender name each get a line
        /// of their own, all formatted with the current culture. AppendLine ends every line with
        /// Environment.NewLine, so the result ends with a line break. A null description fails with
        /// NullReferenceException.
        /// </summary>
        private static string FormatNotification(EventNotificationReadyForRegistration notification)
        {
            StringBuilder messageStr = new StringBuilder("Описание уведомления: ");
            messageStr.AppendLine(string.Format(CultureInfo.CurrentCulture, "Идентификатор: {0}", notification.Id));
            messageStr.AppendLine(string.Format(CultureInfo.CurrentCulture, "Дата создания: {0}", notification.NotificationDescription.CreationDateTime));
            messageStr.AppendLine(string.Format(CultureInfo.CurrentCulture, "Сообщение: {0}", notification.NotificationDescription.Message));
            messageStr.AppendLine(string.Format(CultureInfo.CurrentCulture, "Формат сообщения: {0}", notification.NotificationDescription.MessageFormat));
            messageStr.AppendLine(string.Format(CultureInfo.CurrentCulture, "Уникальное имя отправителя: {0}", notification.NotificationDescription.SenderName));

            return messageStr.ToString();
        }
    }
}
