using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    /// <summary>
    /// Класс инкапсулирует типизированну секцию файла конфигурации сервера - описание пользовательской задачи.
    /// </summary>
    public class UserTaskDefinitionElement : BaseElement
    {
        /// <summary>
        /// Both attributes are required, so a task definition without either one fails when the
        /// configuration is loaded.
        /// </summary>
        const string SubsystemNameAttribute = "subsystemName";
        const string NodePublicNameAttribute = "nodePublicName";
        
        /// <summary>
        /// Имя подсистемы, к которой относится задача.
        /// </summary>
        [ConfigurationProperty(SubsystemNameAttribute, IsRequired = true, IsKey = false)]
        public string SubsystemName
        {
            get
            {
                return (string)this[SubsystemNameAttribute];
            }
        }

        /// <summary>
        /// Публичное имя узла задачи.
        /// </summary>
        [ConfigurationProperty(NodePublicNameAttribute, IsRequired = true, IsKey = false)]
        public string NodePublicName
        {
            get
            {
                return (string)this[NodePublicNameAttribute];
            }
        }
    }
}
