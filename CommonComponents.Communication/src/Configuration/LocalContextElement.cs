/*
 * Describes one named local context entry in the communication configuration: a required key
 * "name", an optional "description", a nested "transportRules" element and a default collection of
 * transport channels. The static constructor builds the property descriptors once for the type.
 * The typed accessors read and write through the base indexer, keyed by those same descriptor
 * objects, so values loaded from the configuration file and values set in code share one storage.
 */
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Представляет конфигурацию локального контекста хоста.
    /// </summary>
    public sealed class LocalContextElement : ConfigurationElement
    {
        #region Настройки конфигурации

        static readonly ConfigurationProperty _propName;
        static readonly ConfigurationProperty _propHostDescription;
        static readonly ConfigurationProperty _propTransportChannles;
        static readonly ConfigurationProperty _propTransportRules;
        static ConfigurationPropertyCollection _properties;

        static LocalContextElement()
        {
            // The name is both required and the element key; StringValidator(1) requires at least
            // one character.
            _propName = new ConfigurationProperty("name", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
            // The description is optional, but it carries the same minimum-length validator as the
            // name.
            _propHostDescription = new ConfigurationProperty("description", typeof(string), null, null, new StringValidator(1), ConfigurationPropertyOptions.None);
            _propTransportRules = new ConfigurationProperty("transportRules", typeof(RulesElement), null, ConfigurationPropertyOptions.None);
            // IsDefaultCollection lets channel entries sit directly inside this element, with no
            // "transportChannels" wrapper element.
            _propTransportChannles = new ConfigurationProperty("transportChannels", typeof(TransportChannelElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);

            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propName);
            _properties.Add(_propHostDescription);
            _properties.Add(_propTransportRules);
            _properties.Add(_propTransportChannles);
        }

        /// <summary>
        /// The key is the context name itself, so any key-based lookup matches on the same string
        /// as Name.
        /// </summary>
        internal string Key
        {
            get { return Name; }
        }

        /// <summary>
        /// Возвращает имя контекста.
        /// </summary>
        [ConfigurationProperty("name", Options = ConfigurationPropertyOptions.IsKey | ConfigurationPropertyOptions.IsRequired, DefaultValue = "")]
        public string Name
        {
            // Reads go through the static descriptor rather than a string key, so they use the
            // same property that the static constructor defined.
            get { return (string)base[_propName]; }
            set { base[_propName] = value; }
        }

        /// <summary>
        /// Возвращает или задает описание хоста.
        /// </summary>
        [ConfigurationProperty("description", Options = ConfigurationPropertyOptions.None, DefaultValue = "")]
        public string HostDescription
        {
            get { return (string)base[_propHostDescription]; }
            set { base[_propHostDescription] = value; }
        }

        /// <summary>
        /// Возвращает правила определения соответствия транспортного канала контрарту.
        /// </summary>
        [ConfigurationProperty("transportRules", Options = ConfigurationPropertyOptions.None)]
        public RulesElement TransportRules
        {
            // There is no setter: callers change the contents of the nested element rather than
            // replacing it.
            get { return (RulesElement)base[_propTransportRules]; }
        }

        /// <summary>
        /// Возвращает или задает список транспортных каналов.
        /// </summary>
        [ConfigurationProperty("transportChannels", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public TransportChannelElementCollection TransportChannels
        {
            // The channel collection is read-only as a property; entries come from the
            // configuration or are added to the returned collection.
            get { return (TransportChannelElementCollection)base[_propTransportChannles]; }
        }
        #endregion
    }
}
