using System.Configuration;
using System.Diagnostics.CodeAnalysis;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    /// <summary>
    /// Содержит коллекцию элементов <see cref="UserTaskReferenceElement"/>.
    /// Элемент относится к разделу конфигурации, указываемого в качестве типизированной секции в файле конфигурации сервера уведомлений
    /// </summary>
    [ConfigurationCollection(typeof(UserTaskReferenceElement), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName=SectionNames.UserTaskReferenceElement)]
    public class UserTaskReferenceElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Возвращает тип коллекции конфигурационных элементов, в данном случае всегда <see cref="F:System.Configuration.ConfigurationElementCollectionType.BasicMap"/>
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        /// <summary>
        /// Создает новый экземпляр класса <see cref="UserTaskReferenceElement"/>.
        /// </summary>
        /// <returns>Новый экземпляр класса <see cref="UserTaskReferenceElement"/>.</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new UserTaskReferenceElement();
        }

        /// <summary>
        /// Получает ключ дочернего элемента.
        /// </summary>
        /// <param name="element">Дочерний элемент коллекции - <see cref="UserTaskReferenceElement"/>.</param>
        /// <returns>Ключ дочернего элемента.</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // RefTaskName is the key, so two entries with the same task name collide inside the
            // collection.
            return ((UserTaskReferenceElement)element).RefTaskName;
        }

        /// <summary>
        /// Имя тэга, которым обозначен элемент коллекции.
        /// </summary>
        protected override string ElementName
        {
            get { return SectionNames.UserTaskReferenceElement; }
        }
    }
}
