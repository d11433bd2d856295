/*
 * Sends an event notification for the direct delivery method. It converts the notification to a
 * data contract and registers it through a communication agent proxy, all within a logging scope.
 * Recoverable failures in conversion or in the remote call are wrapped in
 * FailedToSendNotificationException, while irrecoverable ones propagate unchanged. Private helpers
 * check an optional delivery timeout against a zero lower bound and check a recipient SID's
 * format.
 */
using System;
using System.Globalization;

using CommonComponents.EventNotifications;
using CommonComponents.Instrumentation;

using GARVANEX.Common.Communication;
using GARVANEX.Common.Utils;
using GARVANEX.EventNotifications.Properties;
using GARVANEX.EventNotifications.TypeConverters;

namespace GARVANEX.EventNotifications
{
    /// <summary>
    /// Реализует ITypedNotificationDispatcher для механизма доставки уведомлений DirectDelivery.
    /// </summary>
    internal class DirectDeliveryNotificationDispatcher : ITypedNotificationDispatcher
    {
        /// <summary>
        /// Lower bound for a delivery timeout; the check uses a strict less-than, so zero itself is
        /// accepted.
        /// </summary>
        private static readonly TimeSpan MinimumDeliveryTimeout = TimeSpan.Zero;

        /// <summary>
        /// Возвращает способ доставки уведомления для отправки диспетчером.
        /// </summary>
        public NotificationDeliveryMethod SupportedDeliveryMethod
        {
            get
            {
                return NotificationDeliveryMethod.DirectDelivery;
            }
        }

        /// <summary>
        /// A null timeout counts as unspecified and passes. Only a negative value, such as -1
        /// second, throws; argumentName names the offending parameter in the ArgumentException.
        /// </summary>
        private static void EnsureDeliveryTimeoutArgumentIsSpecifiedProperly(TimeSpan? deliveryTimeout, string argumentName)
        {
            if (deliveryTimeout.HasValue)
            {
                if (deliveryTimeout < MinimumDeliveryTimeout)
                {
                    throw new ArgumentException(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            Messages.ArgumentExceptionMaximumDeliveryTimeIsUnacceptablySmall,
                            MinimumDeliveryTimeout),
                        argumentName);
                }
            }
        }

        /// <summary>
            /// Помещает указанное уведомление в очередь уведомлений на доставку.
            /// </summary>
            /// <param name="notification">
            /// Уведомление для доставки.
            /// </param>
            /// <exception cref="System.ArgumentNullException">
            /// notification имеет значение null.
            /// </exception>
            /// <exception cref="CommonComponents.EventNotifications.FailedToSendNotificationException">
            /// Невозможно отправить уведомление.
            /// </exception>
            public void SendEventNotification(EventNotificationReadyForRegistration notification)
            {
                ArgumentsChecker.ThrowIfIsNull(notification, "notification");

                // The begin entry is built from the notification before any remote work. The scope
                // encloses agent creation, the registration call and agent disposal.
                using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.CreateSendEventNotificationContext(notification))))
                {
                    // A new agent is created for each send and disposed by the using block after
                    // the call, whether the call succeeds or throws.
                    using (var communicationAgent = new CommunicationAgent<CommonComponents.EventNotifications.INotificationsRegistrar>(Resources.ServiceContextName))
                    {
                        try
                        {
                            // Conversion happens inside the try, so a conversion failure is
                            // wrapped the same way as a failure of the remote registration call.
                            EventNotificationContract notificationContract = DataContractsConverter.NotificationToContract(notification);
                            communicationAgent.Proxy.RegisterEventNotification(notificationContract);
                        }
                        catch (Exception exception)
                        {
                            // Irrecoverable exceptions, or ones wrapping such an exception, are
                            // rethrown with throw; so they keep their original stack trace and are
                            // not wrapped.
                            if (ExceptionSeverityEvaluator.IsIrrecoverableOrWrapsIrrecoverable(exception))
                            {
                                throw;
                            }

                       // Every other exception becomes FailedToSendNotificationException, the
                       // exception documented for this method.
                       throw CreateDispatcherErrorFromException(exception);
            }
        }
        }
        }

        /// <summary>
        /// Throws InvalidSidFormatException carrying the rejected identifier when the validator
        /// does not accept recipientId.
        /// </summary>
        private void EnsureRecipientIdIsACorrectSid(string recipientId)
        {
            if (!SIDFormatValidator.Validate(recipientId))
            {
                throw new InvalidSidFormatException(string.Format("Идентификатор безопасности (SID) получателя уведомления имеет некорретный формат: {0}", recipientId));
            }
        }

        private static FailedToSendNotificationException CreateDispatcherErrorFromException(Exception exception)
        {
            // The message embeds exception.ToString(), so it includes the type, message and stack
            // trace. The original exception is also kept as the inner exception.
            string notificationExceptionMessage = string.Format(CultureInfo.CurrentCulture, Messages.FailedToSendNotificationExceptionGenericError, exception.ToString());

            return new FailedToSendNotificationException(notificationExceptionMessage, exception);
        }
    }
}
