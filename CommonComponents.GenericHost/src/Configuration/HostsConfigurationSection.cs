/*
 * Defines the configuration section that holds a list of host settings as its default (unnamed)
 * collection. The static constructor builds the single property and the property collection once
 * per type. `Properties` returns that shared collection so the configuration system uses it
 * instead of reflecting over attributes. `GetRuntimeObject` locks the section as read-only before
 * handing it out.
 */
using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    public sealed class HostsConfigurationSection : ConfigurationSection
    {
        #region Construction

        private static readonly ConfigurationProperty _propFactoryItemSettings;
        private static ConfigurationPropertyCollection _properties;

        static HostsConfigurationSection()
        {
            // A null name together with `IsDefaultCollection` places the host items directly
            // inside the section element, without a wrapper element.
            _propFactoryItemSettings = new ConfigurationProperty(null,
                                                                 typeof (HostsSettingsCollection),
                                                                 null,
                                                                 ConfigurationPropertyOptions.IsDefaultCollection);

            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propFactoryItemSettings);
        }

        #endregion

        #region ConfigurationSection

        protected override object GetRuntimeObject()
        {
            // Making the section read-only means code that reads it from configuration cannot
            // change the settings at run time.
            SetReadOnly();

            return this;
        }

        [ConfigurationProperty("", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public HostsSettingsCollection HostSettings
        {
            get { return (HostsSettingsCollection) base[_propFactoryItemSettings]; }
        }


        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        #endregion
    }
}
