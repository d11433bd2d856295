using System.Configuration;
using System.Diagnostics.CodeAnalysis;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    /// <summary>
    /// Содержит коллекцию элементов <see cref="ParameterDefinitionElement"/>.
    /// Элемент относится к разделу конфигурации, указываемого в качестве типизированной секции в файле конфигурации сервера уведомлений
    /// </summary>
    [ConfigurationCollection(typeof(ParameterDefinitionElement), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName=SectionNames.ParameterElement)]
    public class ParameterDefinitionElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Возвращает тип коллекции конфигурационных элементов, в данном случае всегда <see cref="F:System.Configuration.ConfigurationElementCollectionType.BasicMap"/>
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        /// <summary>
        /// Создает новый экземпляр класса <see cref="ParameterDefinitionElement"/>.
        /// </summary>
        /// <returns>Новый экземпляр класса <see cref="ParameterDefinitionElement"/>.</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new ParameterDefinitionElement();
        }

        /// <summary>
        /// Получает ключ дочернего элемента.
        /// </summary>
        /// <param name="element">Дочерний элемент коллекции - <see cref="ParameterDefinitionElement"/>.</param>
        /// <returns>Ключ дочернего элемента.</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Parameters are keyed by Name, so a parameter name may appear only once within a
            // collection.
            return ((ParameterDefinitionElement)element).Name;
        }

        /// <summary>
        /// Имя тэга, которым обозначен элемент коллекции.
        /// </summary>
        protected override string ElementName
        {
            get { return SectionNames.ParameterElement; }
        }
    }
}
