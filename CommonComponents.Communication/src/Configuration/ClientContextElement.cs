using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Предоставляет доступ к настройкам элемента конфигурации контекста доступа
    /// к удаленным службам со стороны клиента.
    /// </summary>
    public sealed class ClientContextElement : ConfigurationElement
    {
        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propLocalContexts;
        private static readonly ConfigurationProperty _propServerContexts;

        /// <summary>
        /// The two properties are built once per type in the static constructor and shared by all
        /// instances.
        /// </summary>
        static ClientContextElement()
        {
            // Both collections are marked as default collections. Both name their items "add", so
            // items listed without a wrapping element all go to the first, "local"; remote contexts
            // are listed inside <remote>.
            _propLocalContexts = new ConfigurationProperty(
                "local",
                    typeof(LocalContextElementCollection),
                    null,
                    ConfigurationPropertyOptions.IsDefaultCollection);

            _propServerContexts = new ConfigurationProperty(
                "remote",
                    typeof(RemoteContextElementCollection),
                    null,
                    ConfigurationPropertyOptions.IsDefaultCollection);

            // Both the property collection and the attributes on the properties describe "local"
            // and "remote"; keep their names and options in step.
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propLocalContexts);
            _properties.Add(_propServerContexts);
        }


        /// <summary>
        /// Коллекция локальных контекстов доступа.
        /// </summary>
        /// <value>
        /// Коллекция локальных контекстов доступа.
        /// </value>
        [ConfigurationProperty("local", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public LocalContextElementCollection LocalContexts
        {
            // The indexer returns the collection instance that configuration created, or an empty
            // one when the section omits it.
            get { return (LocalContextElementCollection)base[_propLocalContexts]; }
        }

        /// <summary>
        /// Коллекция удаленных контекстов доступа.
        /// </summary>
        /// <value>
        /// Коллекция удаленных контекстов доступа.
        /// </value>
        [ConfigurationProperty("remote", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public RemoteContextElementCollection RemoteContexts
        {
            get { return (RemoteContextElementCollection)base[_propServerContexts]; }
        }
    }
}
