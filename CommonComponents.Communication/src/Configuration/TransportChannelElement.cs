/*
 * Describes one transport channel entry in configuration: a required name that serves as the
 * element's key, a required channel type, and an optional default flag. The static constructor
 * builds the three property descriptors once for the type. Each instance property reads and writes
 * its value through the base indexer using the matching descriptor, so the attribute names in
 * those descriptors are the ones that actually bind.
 */
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Настройки транспортного канала обмена сообщениями.
    /// </summary>
    public sealed class TransportChannelElement : ConfigurationElement
    {
        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propName;
        private static readonly ConfigurationProperty _propChannelType;
        private static readonly ConfigurationProperty _propIsDefault;

        static TransportChannelElement()
        {
            // The name is required and marked as the element key, and the validator with minimum
            // length 1 rejects an empty string.
            _propName = new ConfigurationProperty(
                "name",
                typeof(string),
                null,
                null,
                new StringValidator(minLength: 1),
                ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);

            // The channel type is required but is not part of the key, so two entries may share a
            // type as long as their names differ.
            _propChannelType = new ConfigurationProperty(
                "channelType",
                typeof(string),
                null,
                null,
                new StringValidator(minLength: 1),
                ConfigurationPropertyOptions.IsRequired);

            // Only a name and a type are given here, so isDefault has no validator and is not
            // required.
            _propIsDefault = new ConfigurationProperty(
                "isDefault",
                typeof(bool));

            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propName);
            _properties.Add(_propChannelType);
            _properties.Add(_propIsDefault);
        }

        /// <summary>
        /// The key used to identify this element is simply its name.
        /// </summary>
        internal string Key
        {
            get { return Name; }
        }

        /// <summary>
        /// Наименование транспортного канала.
        /// </summary>
        /// <value>
        /// Наименование транспортного канала.
        /// </value>
        [ConfigurationProperty("name", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey, DefaultValue = "")]
        public string Name
        {
            // The value comes from the base indexer through the static descriptor; the attribute
            // above does not take part in the lookup.
            get { return (string)base[_propName]; }
            set { base[_propName] = value; }
        }

        /// <summary>
        /// Тип транспортного канала.
        /// </summary>
        /// <value>
        /// Тип транспортного канала.
        /// </value>
        [ConfigurationProperty("channelType", Options = ConfigurationPropertyOptions.IsRequired, DefaultValue = "")]
        public string ChannelType
        {
            get { return (string)base[_propChannelType]; }
            set { base[_propChannelType] = value; }
        }

        /// <summary>
        /// Транспортный канал используется по умолчанию.
        /// </summary>
        /// <value>
        /// Транспортный канал используется по умолчанию.
        /// </value>
        [ConfigurationProperty("isDefault", Options = ConfigurationPropertyOptions.None, DefaultValue = "false")]
        public bool IsDefault
        {
            // The stored value is unboxed to bool.
            get { return (bool)base[_propIsDefault]; }
            set { base[_propIsDefault] = value; }
        }
    }
}
