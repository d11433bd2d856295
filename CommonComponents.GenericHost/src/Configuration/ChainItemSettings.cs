using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    /// <summary>
    /// Represents a chain of strategies with its configuration.
    /// </summary>
    public sealed class ChainItemSettings : ConfigurationElement
    {
        #region Configuration designer

        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propName;
        private static readonly ConfigurationProperty _propStrategies;

        /// <summary>
        /// The static constructor builds the property descriptors once per type; every instance
        /// reads its values through these shared descriptors.
        /// </summary>
        static ChainItemSettings()
        {
            // The key property: a StringValidator with minimum length 1 rejects an empty name, so
            // each chain in a collection is identified by a non-empty name.
            _propName = new ConfigurationProperty("name", typeof(string), null,
                null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
            // Marked as the default collection, so strategy entries can appear directly inside the
            // chain element without a wrapping "strategies" element.
            _propStrategies = new ConfigurationProperty("strategies", typeof(StrategySettingsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);

            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propName);
            _properties.Add(_propStrategies);
        }

        #endregion // Configuration designer

        /// <summary>
        /// Exposes the name as the collection key; two chains with the same name resolve to the
        /// same key.
        /// </summary>
        internal string Key { get { return Name; } }

        /// <summary>
        /// Gets or sets the name of the chain.
        /// </summary>
        /// <value>The name of the chain.</value>
        [ConfigurationProperty("name", DefaultValue = "", IsRequired = true, IsKey = true, Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
        public string Name
        {
            get { return (string)base[_propName]; }
            set { base[_propName] = value; }
        }

        /// <summary>
        /// Gets the element that contains a collection of strategy settings.
        /// </summary>
        /// <value>The element that contains a collection of strategy settings.</value>
        [ConfigurationProperty("strategies", IsDefaultCollection = true, Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public StrategySettingsCollection Strategies
        {
            get { return (StrategySettingsCollection)base[_propStrategies]; }
        }
    }
}
