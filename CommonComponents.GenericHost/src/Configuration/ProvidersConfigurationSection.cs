/*
 * Configuration section whose only content is an unnamed default collection of provider settings,
 * so provider elements sit directly inside the section element. The static constructor builds that
 * single property, Properties hands it to the configuration system, and ProvidersSettings reads
 * the parsed collection through it.
 */
using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    public sealed class ProvidersConfigurationSection : ConfigurationSection
    {
        private static ConfigurationPropertyCollection _properties;

        // This property must be named with an empty string ("") to represent
        // the default for the collection.
        [ConfigurationProperty("", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public ProviderSettingsCollection ProvidersSettings
        {
            get
            {
                return (ProviderSettingsCollection)base[_propFactoryItemSettings];
            }
        }

        /// <summary>
        /// ConfigurationManager.GetSection returns this object, so marking it read-only first stops
        /// callers from changing the loaded settings.
        /// </summary>
        protected override object GetRuntimeObject()
        {
            base.SetReadOnly();
            return this;
        }

        /// <summary>
        /// Runs before any instance exists, so the property collection is complete before the base
        /// class first asks for Properties.
        /// </summary>
        static ProvidersConfigurationSection()
        {
            _propFactoryItemSettings =
              new ConfigurationProperty(null,
                                        typeof(ProviderSettingsCollection), null,
                                        ConfigurationPropertyOptions.IsDefaultCollection);

            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propFactoryItemSettings);
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return _properties;
            }
        }

        #region Свойства

        private static readonly ConfigurationProperty _propFactoryItemSettings;

        #endregion
    }
}
