/*
 * Checks a loaded metadata section for configuration mistakes and reports all of them together
 * instead of stopping at the first. Validate walks every sender and, inside each, every
 * notification type, recipient reference and user task reference, adding each problem found to one
 * shared Protocol. The helper validators for recipients, user tasks, parameters and emergency
 * hierarchies write into that same Protocol. Only after the full walk is the accumulated text
 * turned into the result message. RaiseError converts a message into an
 * InvalidNotificationProfileException for callers that must fail hard.
 */
namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    using System;
    using System.Text;
    using System.Collections.Generic;

    using GARVANEX.Common.Utils;
    using GARVANEX.EventNotifications.Entities;
    using GARVANEX.EventNotifications.ConfigurationModel;


    internal static class ProfileValidator
    {
        internal static bool Validate(NotificationsServerMetadataSection metadata, out string resultMessage)
        {
            ArgumentsChecker.ThrowIfIsNull(metadata, "metadata");

            // The success text is set first and replaced only when errors were recorded, which
            // guarantees the out value is assigned on return.
            resultMessage = "Метаданные настроены корректно.";        
            Protocol protocol = new Protocol();

            foreach (SenderElement sender in metadata.Senders)
            {
                // Each check runs regardless of earlier failures, so one sender can add several
                // messages, for example an empty notificationTypes collection plus a missing
                // friendlyName.
                if (sender.NotificationTypes.Count == 0)
                {
                    protocol.AddError(String.Format("Коллекция notificationTypes отправителя {0} не содержит ни одного элемента.", sender.Name));
                }

                if (String.IsNullOrEmpty(sender.Name))
                {
                    protocol.AddError("Коллекция senders содержит элемент с пустым атрибутом name.");
                }

                if (!LengthValidator.LengthIsCorrect(sender.Name, LengthValidator.SenderNameMaxLength))
                {
                    protocol.AddError(String.Format("Длина имени отправителя уведомлений {0} не должна превышать {1} символов.", sender.Name, LengthValidator.SenderNameMaxLength));
                }

                if (String.IsNullOrEmpty(sender.FriendlyName))
                {
                    protocol.AddError(String.Format("Элемент sender c именем name={0} содержит элемент с пустым атрибутом friendlyName.", sender.Name));
                }

                foreach (NotificationTypeElement notificationType in sender.NotificationTypes)
                {
                    if (String.IsNullOrEmpty(notificationType.Name))
                    {
                        protocol.AddError("Коллекция notificationTypes содержит элемент с пустым атрибутом name.");
                    }

                    if (!LengthValidator.LengthIsCorrect(notificationType.Name, LengthValidator.TypeNameMaxLength))
                    {
                        protocol.AddError(String.Format("Длина имени типа уведомлений {0} не должна превышать {1} символов. (Отправитель: {2})", 
                            notificationType.Name, LengthValidator.TypeNameMaxLength, sender.Name));
                    }

                    if (String.IsNullOrEmpty(notificationType.FriendlyName))
                    {
                        protocol.AddError(String.Format("Элемент notificationType c именем name={0} содержит пустой атрибут friendlyName", notificationType.Name));
                    }

                    if (notificationType.RecipientReferences.Count == 0)
                    {
                        protocol.AddError(String.Format("Коллекция recipients типа {0} отправителя {1} не содержит ни одного элемента.", notificationType.Name, sender.Name));
                    }

                    foreach (RecipientReferenceElement recipientRef in notificationType.RecipientReferences)
                    {
                        RecipientsSettingsValidator.RecipientReferenceIsCorrect(sender, notificationType, recipientRef, protocol);

                        // Проверка иерархии правил переадресации на корректность
                        // В иерархии не должно быть замкнутых списков ссылок.
                        string repeatingReference = "";
                        // A new list is passed for each recipient reference, so names visited in
                        // one hierarchy do not carry over into the next. repeatingReference comes
                        // back holding the name reported as repeated.
                        if (!EmergencySettingsValidator.EmergencyIerarchyIsCorrect(recipientRef, new List<string>(), out repeatingReference))
                        {
                            protocol.AddError(String.Format("Повторяющаяся ссылка {0} в иерархии правил переадресации группы получателей {1}, тип уведомлений {2}, отправитель {3}",
                                new object[] { repeatingReference, recipientRef.RefRecipientName, notificationType.Name, sender.Name }));
                        }
                    }

                    foreach (UserTaskReferenceElement userTask in notificationType.UserTasks)
                    {
                        UserTaskSettingsValidator.UserTaskReferenceIsCorrect(sender, notificationType, userTask, protocol);
                    }

                    // Parameter definitions are checked once per notification type, after its
                    // recipient and user task references.
                    ParametersSettingsValidator.ParameterDefinitionsAreCorrect(sender, notificationType, protocol);
                }

                // Sender-level recipient and user task definitions are validated once per sender,
                // after all of its notification types.
                RecipientsSettingsValidator.RecipientDefinitionsAreCorrect(sender, protocol);
                UserTaskSettingsValidator.UserTaskDefinitionsAreCorrect(sender, protocol);
            }         

            if (protocol.ContainsErrors)
            {
                // The message lists every recorded error, one per line, in the order the errors
                // were added.
                resultMessage = protocol.ToString();
            }

            // Returns true only when no check recorded an error.
            return !protocol.ContainsErrors;
        }

        /// <summary>
        /// This method never returns normally. The detail message is appended to a fixed prefix
        /// that names NotificationProfile.config.
        /// </summary>
        internal static void RaiseError(string message)
        {
            throw new InvalidNotificationProfileException("Неправильно настроен конфигурационный профиль сервера уведомлений NotificationProfile.config. Подробности: " + message);
        }
    }


    /// <summary>
    /// Collects validation messages in insertion order. Validate and the helper validators all add
    /// to the same instance.
    /// </summary>
    internal class Protocol
    {
        private readonly List<string> _errors = new List<string>();


        internal void AddError(string error)
        {
            // Null or empty messages are rejected, so ContainsErrors never becomes true without a
            // readable entry.
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(error, "error");

            _errors.Add(error);
        }

        public override string ToString()
        {
            StringBuilder stb = new StringBuilder();

            foreach (string error in _errors)
            {
                stb.AppendLine(error);
            }

            // Each error ends with a line break, including the last one, and an empty protocol
            // gives an empty string.
            return stb.ToString();
        }

        internal bool ContainsErrors
        {
            get { return _errors.Count > 0; }
        }
    }
}
