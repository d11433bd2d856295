using System;
using System.Configuration;


namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// A configuration element that defines channel selection rule for a specific contract.
    /// </summary>
    public sealed class ContractRuleElement : ConfigurationElement
    {
        /// <summary>
        /// Built once in the static constructor and shared by every instance.
        /// </summary>
        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propContractType;
        private static readonly ConfigurationProperty _propChannelName;

        static ContractRuleElement()
        {
            // StringValidator(1) rejects an empty contract type; IsKey makes the contract type the
            // element's identity in its collection.
            _propContractType = new ConfigurationProperty("contractType",
                typeof(string),
                null,
                null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
            // The channel name is required but not part of the key, so several contracts may map
            // to one channel.
            _propChannelName = new ConfigurationProperty("channelName",
                typeof(string),
                null,
                null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired);

            // Both descriptors must be in the collection for the configuration system to read
            // these attributes.
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propContractType);
            _properties.Add(_propChannelName);
        }

        // Property accessors
        /// <summary>
        /// Gets the key value of the ChannelType.
        /// </summary>
        /// <value>A String that represents the key value of the ChannelType.</value>
        internal string Key
        {
            // The key is the raw type name string; the converter resolves it to a Type later.
            get
            {
                return this.ContractType;
            }
        }

        /// <summary>
        /// Gets or sets the contract type.
        /// </summary>
        /// <value>The contract type.</value>
        [ConfigurationProperty("contractType",
            Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey,
            DefaultValue = "")]
        public string ContractType
        {
            // The value must be a type name resolvable by Type.GetType, or conversion throws.
            get
            {
                return (String)this[_propContractType];
            }
            set
            {
                this[_propContractType] = value;
            }
        }

        /// <summary>
        /// Gets or sets the key value in the application settings file that identifies the Communication channel.
        /// </summary>
        /// <value>The key value in the application settings file that identifies the type of channel.</value>
        [ConfigurationProperty("channelName",
            Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey,
            DefaultValue = "")]
        public string ChannelName
        {
            get
            {
                return (String)this[_propChannelName];
            }
            set
            {
                this[_propChannelName] = value;
            }
        }
    }
}
