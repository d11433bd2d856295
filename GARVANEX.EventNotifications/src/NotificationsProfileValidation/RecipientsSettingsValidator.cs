/*
 * Checks the recipient parts of a sender's notification configuration and records each problem as
 * an error in the given Protocol instead of throwing, so one pass reports every problem.
 * RecipientReferenceIsCorrect handles one recipient reference of a notification type. It checks
 * the reference's name, looks up the matching definition in the sender's recipientsDefinition
 * collection, and then passes the same reference to the emergency-rule and recipient-filter
 * validators. RecipientDefinitionsAreCorrect walks the sender's definitions and checks each one's
 * name, friendly name, role and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVANEX.EventNotifications.ConfigurationModel;
using System.Security.Principal;
using GARVANEX.Common.Resources;

namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    static class RecipientsSettingsValidator
    {
        //--------------------------------------------------------------
        // Recipients settings
        internal static void RecipientReferenceIsCorrect(SenderElement sender, NotificationTypeElement type, RecipientReferenceElement recipientRef, Protocol protocol)
        {
            // An empty name is reported, but checking goes on, so the lookup below still runs with
            // the empty name.
            if (string.IsNullOrEmpty(recipientRef.RefRecipientName))
            {
                protocol.AddError(string.Format("Ссылка на группу получателей уведомления типа {0} отправителя {1} содержит пустое значение",
                    type.Name, sender.Name));
            }

            // Runs before the emergency and filter checks; errors from all three collect in the
            // same protocol.
            RecipientDefinitionExists(sender, recipientRef, protocol);

            //--------------------------------------------------------------
            // EmergencyRule validation
            //--------------------------------------------------------------
            EmergencySettingsValidator.EmergencyRulesAreCorrect(sender, type, recipientRef, protocol);

            //--------------------------------------------------------------
            // RecipientFilter validation
            //--------------------------------------------------------------
            ParametersSettingsValidator.RecipientFiltersAreCorrect(sender, type, recipientRef, protocol);
        }

        private static void RecipientDefinitionExists(SenderElement sender, RecipientReferenceElement recipientRef, Protocol protocol)
        {
            // Deferred query with ordinal string equality, so "Ops" does not match "ops"; each
            // Count() call below enumerates it again.
            IEnumerable<RecipientDefinitionElement> recipientDefinitions =
                from RecipientDefinitionElement p in sender.RecipientsDefinition
                where p.Name == recipientRef.RefRecipientName
                select p;

            // Exactly one match passes silently. Zero matches and more than one match each give
            // their own error, so at most one of these two checks fires.
            if (recipientDefinitions.Count() == 0)
            {
                protocol.AddError(string.Format("Отправитель {0} не содержит определение группы получателей с именем {1} в коллекции {2}",
                    sender.Name, recipientRef.RefRecipientName, "recipientsDefinition"));
            }
            if (recipientDefinitions.Count() > 1)
            {
                protocol.AddError(string.Format("Отправитель {0} содержит больше одного определения группы получателей с именем {1} в коллекции {2}",
                    sender.Name, recipientRef.RefRecipientName, "recipientsDefinition"));
            }
        }

        internal static void RecipientDefinitionsAreCorrect(SenderElement sender, Protocol protocol)
        {
            // An empty collection is reported, and the loop below then does nothing.
            if (sender.RecipientsDefinition.Count <= 0)
            {
                protocol.AddError(string.Format("Коллекция {0} отправителя {1} не содержит ни одного элемента.", "recipientsDefinition", sender.Name));
            }
            foreach (RecipientDefinitionElement recipientDefinition in sender.RecipientsDefinition)
            {
                RecipientDefinitionIsCorrect(sender, recipientDefinition, protocol);
            }
        }

        private static void RecipientDefinitionIsCorrect(SenderElement sender, RecipientDefinitionElement recipientDefinition, Protocol protocol)
        {
            // Each attribute is checked on its own, so one element can add several errors.
            if (string.IsNullOrEmpty(recipientDefinition.Name))
            {
                protocol.AddError(string.Format("Коллекция {0} отправителя {1} не может содержать элементы с пустым атрибутом {2}.", "recipientsDefinition", sender.Name, "name"));
            }
            if (string.IsNullOrEmpty(recipientDefinition.FriendlyName))
            {
                protocol.AddError(string.Format("Атрибут {0} элемента {1} с именем {2} отправителя {3} содержит некорректное значение.", 
                    "friendlyName", "recipientDefinition", recipientDefinition.Name, sender.Name));
            }
            if (string.IsNullOrEmpty(recipientDefinition.Role))
            {
                protocol.AddError(string.Format("Атрибут {0} элемента {1} с именем {2} отправителя {3} содержит пустое значение.", 
                    "role", "recipientDefinition", recipientDefinition.Name, sender.Name));
            }

            // Runs whether or not the role was empty above, so an empty role is also passed to the
            // format check.
            if (!RoleFormatIsCorrect(recipientDefinition.Role))
                protocol.AddError(string.Format("Атрибут {0} элемента {1} с именем {2} отправителя {3} содержит некорректное значение.",
                            "role", "recipientDefinition", recipientDefinition.Name, sender.Name));

            // Example: type="emailGroup" adds this unsupported-email error and then also fails
            // TypeValueIsCorrect below, giving two errors for one attribute.
            if ( recipientDefinition.Type == "emailGroup")
            {
                protocol.AddError(string.Format("Текущая версия сервера уведомлений не поддерживает адресацию уведомлений по электронной почте. Отправитель {0}, группа получателей {1}, атрибут {2}.",
                    sender.Name, recipientDefinition.Name, "type"));
            }
            if (!TypeValueIsCorrect(recipientDefinition.Type))
            {
                protocol.AddError(string.Format("Атрибут {0} элемента {1} с именем {2} отправителя {3} содержит некорректное значение. " +
                    " Допустимые значения атрибута {0}: {4}.",
                    "type", "recipientDefinition", recipientDefinition.Name, sender.Name, "\"sidGroup\""));
            }
        }
       

        /// <summary>
        /// Whitelist of accepted type values; the error text in RecipientDefinitionIsCorrect
        /// hardcodes the same single value, so the two must be kept in step.
        /// </summary>
        private static readonly string[] _typeValues = new string[] {"sidGroup"};

        /// <summary>
        /// Case-sensitive exact match against the whitelist, so null or "SidGroup" returns false.
        /// </summary>
        private static bool TypeValueIsCorrect(string type)
        {
            foreach (string typeValue in _typeValues)
            {
                if (type == typeValue)
                    return true;
            }
            return false;
        }



        /// <summary>
        /// Returns exactly what AzManContextsValidator.IsValid decides for the role string.
        /// </summary>
        private static bool RoleFormatIsCorrect(string role)
        {
            if (!AzManContextsValidator.IsValid(role))
                return false;

            return true;
        }
    }
}
