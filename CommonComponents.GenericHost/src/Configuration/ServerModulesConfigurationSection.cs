using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    /// <summary>
    /// Specifies class represent a standart module description configuration element.
    /// </summary>
    public sealed class ServerModulesConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// This single unnamed property holds the module collection, which appears directly under
        /// the section element.
        /// </summary>
        private static readonly ConfigurationProperty _propModuleItemSettings;
        private static ConfigurationPropertyCollection _properties;

        /// <summary>
        /// Initializes the static members of <see cref="ServerModulesConfigurationSection"/> class.
        /// </summary>
        static ServerModulesConfigurationSection()
        {
            // This property represent a "ModulesSettings" collection itself.
            _propModuleItemSettings = new ConfigurationProperty(null, typeof(ServerModulesSettingsCollection),
                null, ConfigurationPropertyOptions.IsDefaultCollection
                );
            // The Properties override returns this collection, which replaces reflection over the
            // attributes.
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propModuleItemSettings);
        }
        
        /// <summary>
        /// Gets needed object representing the collection itself using specific serialization rules.
        /// </summary>
        /// <returns>An instance object needed.</returns>
        protected override object GetRuntimeObject()
        {
            // The section returned at runtime is made read-only, so callers cannot change the
            // loaded module settings.
            SetReadOnly();
            return this;
        }

        /// <summary>
        /// Gets the collection of module settings.
        /// </summary>
        [ConfigurationProperty("", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public ServerModulesSettingsCollection ModulesSettings
        {
            // The indexer is keyed by the static property instance, not by the attribute's empty
            // name.
            get { return (ServerModulesSettingsCollection)base[_propModuleItemSettings]; }
        }

        /// <summary>
        /// Gets a <see cref="ConfigurationPropertyCollection"/> of <see cref="ConfigurationProperty"/> objects for the <see cref="ConfigurationElement"/>.
        /// </summary>
        protected override ConfigurationPropertyCollection Properties { get { return _properties; } }
    }
}
