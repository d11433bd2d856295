using System.Configuration;
using System.Security.Permissions;

namespace CommonComponents.GenericHost.Configuration
{
    /// <summary>
    /// Represents a group of services that can be created during host start.
    /// </summary>
    public sealed class ServicesConfigurationSection : ConfigurationSection
    {
        #region Predefined configuration

        private static readonly ConfigurationProperty _propFactoryItemSettings;

        private static ConfigurationPropertyCollection _properties;

        static ServicesConfigurationSection()
        {
            // A null name together with the default collection option lets service entries appear
            // directly under the section element.
            _propFactoryItemSettings = new ConfigurationProperty(null,
                typeof( ServicesSettingsCollection ), null, ConfigurationPropertyOptions.IsDefaultCollection );

            _properties = new ConfigurationPropertyCollection();
            _properties.Add( _propFactoryItemSettings );
        }

        /// <summary>
        /// Gets the runtime object.
        /// </summary>
        /// <returns>The System.Object.</returns>
        protected override object GetRuntimeObject()
        {
            // The section is made read-only before it is returned, so code that gets it at runtime
            // cannot change the loaded settings.
            base.SetReadOnly();
            return this;
        }

        #endregion // Predefined configuration

        /// <summary>
        /// Gets the services settings.
        /// </summary>
        /// <value>The services settings.</value>
        [ConfigurationProperty( "", IsDefaultCollection = true, Options = ConfigurationPropertyOptions.IsDefaultCollection )]
        public ServicesSettingsCollection ServicesSettings
        {
            get { return (ServicesSettingsCollection)base[_propFactoryItemSettings]; }
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>The properties.</value>
        protected override ConfigurationPropertyCollection Properties
        {
            // Returns the static collection built in the static constructor, so only the
            // properties declared there are recognised.
            get { return _properties; }
        }
    }
}
