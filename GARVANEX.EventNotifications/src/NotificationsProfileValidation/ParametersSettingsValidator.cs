/*
 * Checks the parameter settings of a notification profile: a notification type's parameter
 * definitions, references to those definitions, and a recipient group's filters. Problems are
 * added as error texts to the Protocol passed in and checking continues, so one run can report
 * several problems for the same element. Each error names the parameter or filter, the
 * notification type and the sender, so it can be found in the configuration.
 */
namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    using System.Linq;
    using GARVANEX.Common.Utils;
    using GARVANEX.EventNotifications.ConfigurationModel;

    /// <summary>
    /// Класс, отвечающий за проверку передачи параметров в рассгылку
    /// </summary>
    /// <remarks>
    /// При успешной загрузке профиля рассылки, о каждом параметре рассылки известна ссылка на определение параметра (parameterRef) – оно хранится в поле ParameterDefinition.
    /// </remarks>
    internal static class ParametersSettingsValidator
    {
        /// <summary>
        /// Здесь вместо исключения будет указание на ошибку
        /// </summary>
        internal static void ParameterDefinitionExists(SenderElement sender, NotificationTypeElement type, string paramRef, Protocol protocol)
        {
            // Names are matched with the == operator, which is ordinal and case-sensitive, so a
            // reference "Code" does not match a definition named "code". Only a missing match is
            // reported; duplicates are left to ParameterDefinitionsAreCorrect.
            var count = type.Parameters
                .Cast<ParameterDefinitionElement>()
                .Where(p => p.Name == paramRef)
                .Count();

            if (count == 0)
            {
                protocol.AddError(string.Format("Не найдено определение параметра с именем {0} для типа уведомления {1} отправителя {2} в коллекции parameters", paramRef, type.Name, sender.Name));
            }
        }

        internal static void ParameterDefinitionsAreCorrect(SenderElement sender, NotificationTypeElement type, Protocol protocol)
        {
            foreach (ParameterDefinitionElement paramDefinition in type.Parameters)
            {
                ParameterDefinitionIsCorrect(sender, type, paramDefinition, protocol);
                
                // The duplicate test runs for every definition, so a name defined n times yields n
                // duplicate errors, one per occurrence. For example, two definitions named X add
                // two identical errors. Rescanning the whole collection for each item makes the
                // check quadratic in the number of definitions.
                if (type.Parameters.Cast<ParameterDefinitionElement>().Where(pp => pp.Name == paramDefinition.Name).Count() > 1)
                {
                    protocol.AddError(string.Format("Найдено более одного определения параметра с именем {0} для типа уведомления {1} отправителя {2} в коллекции parameters", paramDefinition.Name, type.Name, sender.Name));
                }
            }
        }

        internal static void RecipientFiltersAreCorrect(SenderElement sender, NotificationTypeElement type, RecipientReferenceElement group, Protocol protocol)
        {
            ArgumentsChecker.ThrowIfIsNull(sender, "sender");
            ArgumentsChecker.ThrowIfIsNull(type, "type");
            ArgumentsChecker.ThrowIfIsNull(group, "group");
            ArgumentsChecker.ThrowIfIsNull(protocol, "protocol");

            foreach (RecipientFilterElement recipientFilterElement in group.RecipientFilters)
            {
                RecipientFilterIsCorrect(sender, type, group, recipientFilterElement.RefRecipientName, protocol);
            }
        }

        /// <summary>
        /// Accepted parameter types, compared case-sensitively. The error text in
        /// ParameterDefinitionIsCorrect lists the same three names literally, so adding a type here
        /// also requires changing that message.
        /// </summary>
        private static string[] _parameterTypes = { "DivisionCode", "SID", "string" };

        private static void RecipientFilterIsCorrect(SenderElement sender, NotificationTypeElement type, RecipientReferenceElement group, string paramRef, Protocol protocol)
        {
            // An empty or null filter name is reported, but the method continues. Unless a
            // definition has the same empty or null name, the lookup below also fails and adds a
            // second error.
            if (string.IsNullOrEmpty(paramRef))
            {
                protocol.AddError(string.Format("Коллекция recipentFilters группы получателей {0} (тип уведомления {1}, отправитель {2}) не может содержать элементы с пустым атрибутом name.", group.RefRecipientName, type.Name, sender.Name));
            }

            var paramDefinition = type.Parameters.Cast<ParameterDefinitionElement>().FirstOrDefault(p => p.Name == paramRef);
            if (paramDefinition == null)
            {
                protocol.AddError(string.Format("Не найдено определение фильтра получателей {0} для группы получателей {1}, типа уведомления {2} отправителя {3}.", paramRef, group.RefRecipientName, type.Name, sender.Name));
                return;
            }
            // Only DivisionCode and SID can filter recipients. A parameter of type string is valid
            // as a parameter but rejected here.
            if (paramDefinition.Type != "DivisionCode" && paramDefinition.Type != "SID")
            {
                protocol.AddError(string.Format("Недопустимый фильтр получателей {0} для группы получателей {1}, типа уведомления {2} отправителя {3}.", paramRef, group.RefRecipientName, type.Name, sender.Name));
            }
        }

        private static void ParameterDefinitionIsCorrect(SenderElement sender, NotificationTypeElement type, ParameterDefinitionElement paramDefinition, Protocol protocol)
        {
            if (string.IsNullOrEmpty(paramDefinition.Name))
            {
                protocol.AddError(string.Format("Коллекция parameters типа уведомления {0} отправителя {1} не может содержать элементы с пустым атрибутом name.", type.Name, sender.Name));
            }

            if (!LengthValidator.LengthIsCorrect(paramDefinition.Name, 256))
            {
                protocol.AddError(string
                    .Format("Длина значения атрибута Name определения параметра {0} не должна превышать {1} символов. (Отправитель: {2}, тип уведомления {3})", paramDefinition.Name, 256, sender.Name, type.Name));
            }

            // An empty or null type is reported here. It also fails the list check below, so it
            // adds a second error.
            if (string.IsNullOrEmpty(paramDefinition.Type))
            {
                protocol.AddError(string.Format("Коллекция parameters типа уведомления {0} отправителя {1} не может содержать элементы с пустым атрибутом type.", type.Name, sender.Name));
            }

            if (!ParameterTypeValueisValid(paramDefinition.Type))
            {
                protocol.AddError(string.Format("Недопустимое значение атрибута type={0} для типа уведомления {1} отправителя {2}. Допустимые значения атрибута type:{3},{4},{5}", paramDefinition.Type, type.Name, sender.Name, "DivisionCode", "SID", "string"));
            }
        }

        /// <summary>
        /// Compares the value against each accepted type in turn with ordinal equality. Null, or a
        /// value that differs only in case such as "sid", is rejected.
        /// </summary>
        private static bool ParameterTypeValueisValid(string type)
        {
            foreach (var t in _parameterTypes)
            {
                if (type == t)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
