using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    /// <summary>
    /// Элемент конфигурации, содержащий описание отправителя и всю информацию.
    /// необходимую для идентификации его типов уведомлений и их получателей. 
    /// </summary>
    public class SenderElement : BaseElement
    {
        /// <summary>
        /// Список типов уведомлений, которые отправляет отправитель. 
        /// </summary>
        [ConfigurationProperty("notificationTypes", IsDefaultCollection = true)]
        public NotificationTypeElementCollection NotificationTypes
        {
            // Being the default collection, notification type entries may appear directly inside
            // the sender element without a wrapping tag.
            get { return (NotificationTypeElementCollection)this["notificationTypes"]; }
        }

        /// <summary>
        /// Получает определения задач пользователя, предусмотренных для данного сервиса СОЭВП.
        /// </summary>
        [ConfigurationProperty("userTasksDefinition", IsDefaultCollection = false, IsRequired = false)]
        public UserTasksDefinitionElementCollection UserTasksDefinition
        {
            // Optional, so a sender without this section still loads.
            get { return (UserTasksDefinitionElementCollection)this["userTasksDefinition"]; }
        }

        /// <summary>
        /// Возвращает определения групп получателей уведомлений.
        /// В типе уведомления можно указать имя из этой коллекции для того, чтобы для него использовалась
        /// соответствующая группа получателей.
        /// </summary>
        [ConfigurationProperty("recipientsDefinition", IsDefaultCollection = false, IsRequired = true)]
        public RecipientDefinitionElementCollection RecipientsDefinition
        {
            // Required: a sender without recipientsDefinition fails when the configuration loads.
            get { return (RecipientDefinitionElementCollection)this["recipientsDefinition"]; }
        }
    }
}
