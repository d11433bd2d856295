using System;
using System.Configuration;


namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// A configuration element that defines channel selection rule for a specific assembly.
    /// </summary>
    public sealed class AssemblyRuleElement : ConfigurationElement
    {
        /// <summary>
        /// The static collection is built once in the static constructor below; every instance
        /// shares these property descriptors.
        /// </summary>
        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propAssemblyName;
        private static readonly ConfigurationProperty _propChannelName;

        static AssemblyRuleElement()
        {
            // StringValidator(1) makes an empty assembly name fail validation, and IsKey makes
            // this attribute identify the element within its collection.
            _propAssemblyName = new ConfigurationProperty("assemblyName",
                typeof(string),
                null,
                null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
            // Only the assembly name is the key here, so the channel name may repeat across rules.
            _propChannelName = new ConfigurationProperty("channelName",
                typeof(string),
                null,
                null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired);

            // Both descriptors must be added to the collection or the configuration system will
            // not read their attributes.
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propAssemblyName);
            _properties.Add(_propChannelName);
        }

        // Property accessors
        /// <summary>
        /// Gets the key value of the ChannelType.
        /// </summary>
        /// <value>A String that represents the key value of the ChannelType.</value>
        internal string Key
        {
            // The key is the assembly name as written in configuration, before any normalisation
            // by the converter.
            get
            {
                return this.AssemblyName;
            }
        }

        /// <summary>
        /// Gets or sets the assembly name.
        /// </summary>
        /// <value>The assembly name.</value>
        [ConfigurationProperty("assemblyName",
            Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey,
            DefaultValue = "")]
        public string AssemblyName
        {
            // The attribute declares channelName as a key too, while the static descriptor
            // registers it as required only; the descriptor is what the indexer reads.
            get
            {
                return (String)this[_propAssemblyName];
            }
            set
            {
                this[_propAssemblyName] = value;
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
