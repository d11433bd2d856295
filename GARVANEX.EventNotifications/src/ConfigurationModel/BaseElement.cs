using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    /// <summary>
    ///Базовый класс для отправителей уведомлений, типов уведомлений и определений получателей.
    /// </summary>
    public class BaseElement : ConfigurationElement
    {
        /// <summary>
        /// Attribute names must match the configuration file exactly; renaming them breaks reading
        /// of existing files.
        /// </summary>
        private const string NameAttribute = "name";
        private const string FriendlyNameAttribute = "friendlyName";

        /// <summary>
        /// Возвращает имя элемента, по которому можно однозначно его идентифицировать.
        /// </summary>
        [ConfigurationProperty(NameAttribute, IsRequired = true, IsKey = true)]
        public string Name
        {
            // Name is the collection key, so two elements with the same name in one collection
            // clash when the configuration loads.
            get { return (string)this[NameAttribute]; }
        }

        /// <summary>
        /// Возвращает имя элемента, которое показывается пользователю в пользовательском интерфейсе.
        /// </summary>
        [ConfigurationProperty(FriendlyNameAttribute, IsRequired = true, IsKey = false)]
        public string FriendlyName
        {
            // Required but not a key, so duplicate friendly names are allowed.
            get { return (string)this[FriendlyNameAttribute]; }
        }
    }
}
