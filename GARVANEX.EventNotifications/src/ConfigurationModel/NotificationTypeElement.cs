using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    /// <summary>
    /// Класс инкапсулирует типизированну секцию файла конфигурации сервера - описание типа уведомлений.
    /// </summary>
    public class NotificationTypeElement : BaseElement
    {
        /// <summary>
        /// Параметры уведомлений данного типа.
        /// </summary>
        [ConfigurationProperty(SectionNames.ParameterElementsCollection, IsDefaultCollection = true)]
        public ParameterDefinitionElementCollection Parameters
        {
            get
            {
                return (ParameterDefinitionElementCollection)this[SectionNames.ParameterElementsCollection];
            }
        }

        /// <summary>
        /// Ссылки на получателей уведомлений данного типа.
        /// </summary>
        [ConfigurationProperty(SectionNames.RecipientReferenceElementCollection, IsDefaultCollection = true, IsRequired = true)]
        public RecipientReferenceElementCollection RecipientReferences
        {
            get
            {
                return (RecipientReferenceElementCollection)this[SectionNames.RecipientReferenceElementCollection];
            }
        }

        /// <summary>
        /// Ссылки на пользовательские задачи уведомлений данного типа.
        /// </summary>
        [ConfigurationProperty(SectionNames.UserTaskReferenceElementCollection, IsDefaultCollection = false, IsRequired = false)]
        public UserTaskReferenceElementCollection UserTasks
        {
            get
            {
                return (UserTaskReferenceElementCollection)this[SectionNames.UserTaskReferenceElementCollection];
            }
        }
    }
}
