using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    /// <summary>
    /// Represents provider operation with its configuration.
    /// </summary>
    public sealed class ProviderInstanceSettings : ConfigurationElement
    {
        #region Configuration designer

        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propProviderKey;
        private static readonly ConfigurationProperty _propProviderByDefault;
        private static readonly ConfigurationProperty _propProviderInstanseType;

        static ProviderInstanceSettings()
        {
            // The key is not marked required, but when it is present the validator rejects an
            // empty string.
            _propProviderKey = new ConfigurationProperty( "key", typeof( string ), null,
                null, new StringValidator( 1 ), ConfigurationPropertyOptions.None );
            // The default is false, so an instance becomes the default provider only when this is
            // set explicitly.
            _propProviderByDefault = new ConfigurationProperty( "byDefault", typeof( bool ), false,
                null, null, ConfigurationPropertyOptions.None );
            // Holds an assembly-qualified type name that the providers strategy resolves with
            // Type.GetType; the validator rejects an empty value.
            _propProviderInstanseType = new ConfigurationProperty( "instanceType", typeof( string ), null,
                null, new StringValidator( 1 ), ConfigurationPropertyOptions.None );

            _properties = new ConfigurationPropertyCollection();
            _properties.Add( _propProviderKey );
            _properties.Add( _propProviderByDefault );
            _properties.Add( _propProviderInstanseType );
        }

        #endregion // Configuration designer

        /// <summary>
        /// Used as the collection key, so instances within one provider are distinguished by this
        /// key.
        /// </summary>
        internal string Key { get { return ProviderKey; } }

        /// <summary>
        /// Gets or sets the key of this instance.
        /// </summary>
        /// <value>The key of this instance.</value>
        [ConfigurationProperty("key", Options = ConfigurationPropertyOptions.None)]
        public string ProviderKey
        {
            get { return (string)base[_propProviderKey]; }
            set { base[_propProviderKey] = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether this provider should be sed as default.
        /// </summary>
        /// <value>A value that indicates whether this provider should be sed as default.</value>
        [ConfigurationProperty("byDefault", Options = ConfigurationPropertyOptions.None)]
        public bool ProviderByDefault
        {
            get { return (bool)base[_propProviderByDefault]; }
            set { base[_propProviderByDefault] = value; }
        }

        /// <summary>
        /// Gets or sets the type of this provider.
        /// </summary>
        /// <value>The type of this provider.</value>
        [ConfigurationProperty("instanceType", Options = ConfigurationPropertyOptions.None)]
        public string InstanceType
        {
            get { return (string)base[_propProviderInstanseType]; }
            set { base[_propProviderInstanseType] = value; }
        }
    }
}
