/*
 * Sends an EventNotificationDescription through the ITypedNotificationDispatcher registered for
 * the Immediate delivery method, wrapping it in an EventNotificationReadyForRegistration first.
 * The first lookup builds the dispatcher dictionary from the host's IProviderService. Keys are
 * delivery methods as strings, and two dispatchers for the same method are rejected. Group
 * resolvers are loaded the same way and keyed by name. Each lookup and each send runs inside a
 * logging scope, and success is logged at Verbose level only after the send returns.
 */
using System;
using System.Collections.Generic;
using CommonComponents.EventNotifications;
using CommonComponents.Instrumentation;
using System.Globalization;
using GARVANEX.Common.Utils;
using CommonComponents.GenericHost;
using CommonComponents.Shared;
using GARVANEX.EventNotifications.Instrumentation;

namespace GARVANEX.EventNotifications
{
    /// <summary>
    /// Класс обеспечивает доставку уведомлений заданному получателю (или группе получателей).
    /// Обратите внимание, что получатели-группы не поддерживаются в текущей версии системы уведомлений.
    /// </summary>
    public class NotificationDispatcher : INotificationDispatcher
    {
        #region Dispatching Methods

        ///<summary>
        /// Формирует уведомление <see cref="CommonComponents.EventNotifications.EventNotificationReadyForRegistration"/>
        /// на основании входного класса <see cref="CommonComponents.EventNotifications.EventNotificationDescription"/>
        /// и отправляет сформированное уведомление по назначению. Доставка уведомлений реализуется классом,
        /// реализующим интерфейс <see cref="CommonComponents.EventNotifications.ITypedNotificationDispatcher"/> 
        /// и обеспечивающим доставку уведомлений указанным в деливери методе образом.
        ///</summary>
        ///<param name="notification">Объект, содержащий описание отсылаемого уведомления. Не может быть null.</param>
        ///<exception cref="InvalidOperationException">Выбрасывается если требуемый способ доставки уведомлений не поддерживается.</exception>
        ///<exception cref="ArgumentNullException">Выбрасывается если параметр notification указывает null.</exception>
        public void SendEventNotification(EventNotificationDescription notification)
        {
            // Throws ArgumentNullException before any dispatcher is loaded or any scope is opened.
            ArgumentsChecker.ThrowIfIsNull(notification, "notification");

            // The delivery method is fixed to Immediate. If no registered dispatcher supports it,
            // InvalidOperationException is thrown and nothing is sent.
            ITypedNotificationDispatcher dispatcher = GetDispatcherOrThrow(NotificationDeliveryMethod.Immediate);

            // Declared outside the using block so the success log after the scope can still reach
            // it.
            EventNotificationReadyForRegistration notificationReadyForRegistration;
            // The scope context records the dispatcher's full type name and "Immediate". If the
            // send throws, the exception passes through the scope and the success log below is
            // skipped.
            using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.CreateSendNotificationUsingTypedDispatcherContext(dispatcher.GetType().FullName,
                                                                      NotificationDeliveryMethod.Immediate.ToString()))))
            {
                notificationReadyForRegistration = new EventNotificationReadyForRegistration(notification);
                dispatcher.SendEventNotification(notificationReadyForRegistration);
            }

            // Reached only if dispatcher.SendEventNotification returned normally.
            LogNotificationDispatchSuccess(notificationReadyForRegistration);
        }

        private void LogNotificationDispatchSuccess(EventNotificationReadyForRegistration notification)
        {
            const InstrumentationLevel methodInstrumentationLevel = InstrumentationLevel.Verbose;

            // Returning early when Verbose logging is off skips building the message from Id and
            // TypeName.
            if (!Logger.ShouldLog(methodInstrumentationLevel)) return;

            var entry = new LogEntry(EventCodes.INFO_EventCode, Messages.LogEntryTitle,
                string.Format(Messages.NotificationSuccessfullyDispatched, notification.Id, notification.NotificationDescription.TypeName))
            {
                Level = methodInstrumentationLevel,
            };

            Logger.Write(entry.AddMethodNameToEntry());
        }

        private static void EnsureAddressingModeAndDeliveryMethodAreCompatible(NotificationDeliveryMethod deliveryMethod, RecipientAddressingMode addressingMode)
        {
            if (!addressingMode.IsCompatibleWith(deliveryMethod))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Messages.AddressingSchemaAndDeliveryModeAreIncompatible));
            }
        }

        #endregion

        #region Getting Dispatcher And Resolver

        private ITypedNotificationDispatcher GetDispatcherOrThrow(NotificationDeliveryMethod deliveryMethodThatTheDispatcherMustSupport)
        {
            // The lookup and any lazy loading run inside this scope, so loading errors happen
            // within it as well.
            using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.CreateGetTypedDispatcherContext(deliveryMethodThatTheDispatcherMustSupport.ToString()))))
            {
                // Must run before the TryGetValue below, because the dictionary is empty until it
                // has been filled once.
                InitializeTheDispatchersList();

                ITypedNotificationDispatcher  dispatcher;
                // The key must match how InitializeTheDispatchersList stores entries:
                // SupportedDeliveryMethod.ToString(). For example, Immediate becomes "Immediate".
                if (!dispatchers.TryGetValue(deliveryMethodThatTheDispatcherMustSupport.ToString(), out dispatcher))
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                            Messages.InvalidOperationExceptionDispatcherForGivenDeliveryTypeNotFound,
                            deliveryMethodThatTheDispatcherMustSupport.ToString(),
                            typeof(ITypedNotificationDispatcher).FullName));
                }

                return dispatcher;
            }            
        }

        private IRecipientGroupMembershipResolver GetResolverOrThrow(string groupResolvername)
        {
            using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.CreateGetResolverContext(groupResolvername))))
            {
                InitializeTheResolversList();

                IRecipientGroupMembershipResolver resolver;
                // The dictionary uses the default string comparer, so a resolver name must match
                // exactly, including letter case.
                if (!groupResolvers.TryGetValue(groupResolvername, out resolver))
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, 
                            Messages.InvalidOperationExceptionResolverForGivenNameNotFound, 
                            groupResolvername, typeof(IRecipientGroupMembershipResolver).FullName));
                }

                return resolver;
            }            
        }

        private void InitializeTheResolversList()
        {
            // Loading happens only once per instance. The flag is set only after every resolver
            // has been added without error.
            if (!initializedTheResolversList)
            {
                IProviderService service = Host.Services.Resolve<IProviderService>();
                IProviderCollection<IRecipientGroupMembershipResolver> resolverCollection = service.GetCollection<IRecipientGroupMembershipResolver>(true);
                foreach (IRecipientGroupMembershipResolver resolver in resolverCollection) 
                {
                    // If this throws, the resolvers added so far stay in the dictionary and the
                    // flag stays false. The next call then enumerates again and throws at the
                    // first name already present.
                    if (groupResolvers.ContainsKey(resolver.Name))
                    {
                        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                Messages.InvalidOperationExceptionCannotRegisterMoreThanOneResolverByGivenName,
                                resolver.Name, typeof(IRecipientGroupMembershipResolver).FullName));
                    }

                    groupResolvers.Add(resolver.Name, resolver);
                }

                initializedTheResolversList = true;
            }
        }

        private void InitializeTheDispatchersList()
        {
            // Loading happens only once per instance. The flag is set only after the whole
            // collection has been added without error.
            if (!initializedTheDispatchersList)
            {
                IProviderService service = Host.Services.Resolve<IProviderService>();
                IProviderCollection<ITypedNotificationDispatcher> dispatcherCollection = service.GetCollection<ITypedNotificationDispatcher>(true);

                foreach (ITypedNotificationDispatcher dispatcher in dispatcherCollection)
                {
                    // Two dispatchers for one delivery method are rejected because lookup by
                    // method must give exactly one. After such a failure, later calls throw again
                    // for the same reason as with resolvers.
                    if (dispatchers.ContainsKey(dispatcher.SupportedDeliveryMethod.ToString()))
                    {
                        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                Messages.InvalidOperationExceptionCannotRegisterMoreThanOneDispatcherForGivenDeliveryType,
                                dispatcher.SupportedDeliveryMethod.ToString(), typeof(ITypedNotificationDispatcher).FullName));
                    }

                    dispatchers.Add(dispatcher.SupportedDeliveryMethod.ToString(), dispatcher);
                }

                initializedTheDispatchersList = true;
            }
        }

        /// <summary>
        /// Коллекция диспетчеров, способных отсылать уведомления указанными способами.
        /// Ключом словаря является строковое представление перечисления - способа отсылки уведомлений.
        /// Значением словаря является ссылка на соответствующий диспетчер.
        /// </summary>
        Dictionary<string, ITypedNotificationDispatcher> dispatchers = new Dictionary<string, ITypedNotificationDispatcher>();

        /// <summary>
        /// Коллекция "преобразователей" групп получателей в индивидуальные группы.
        /// Ключ словаря - имя преобразователя.
        /// Значением словаря является ссылка на соответствующий преобразователь.
        /// </summary>
        Dictionary<String, IRecipientGroupMembershipResolver> groupResolvers = new Dictionary<string, IRecipientGroupMembershipResolver>();

        /// <summary>
        /// Флаг - проинициализировано ли множество доступных диспетчеров.
        /// </summary>
        bool initializedTheDispatchersList;

        /// <summary>
        /// Флаг - проинициализировано ли множество доступных преобразователей.
        /// </summary>
        bool initializedTheResolversList;

        #endregion
    }
}
