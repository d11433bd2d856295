/*
 * Exposes an unnamed child collection of integration entries for a configuration element. The
 * single property lives in a static property table, which the configuration system reads through
 * the Properties override.
 */
using System.Configuration;



namespace CommonComponents.Uc.Configuration 
{
	public sealed class SubsystemIntegrationSettings : ConfigurationElement
	{
        private static ConfigurationPropertyCollection _properties;
        
        private static readonly ConfigurationProperty _propProviderRefSettings;

		static SubsystemIntegrationSettings()
		{
		    _properties = new ConfigurationPropertyCollection();
            
		    // A null name with IsDefaultCollection lets the collection's items sit directly inside
		    // this element, with no wrapper tag of their own.
		    _propProviderRefSettings = new ConfigurationProperty(null, typeof(SubsystemIntegrationSettingsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            
            _properties.Add(_propProviderRefSettings);
		}

		protected override ConfigurationPropertyCollection Properties
		{
			get { return _properties; }
		}
        
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public SubsystemIntegrationSettingsCollection ProvidersSettings
        {
            get { return (SubsystemIntegrationSettingsCollection)base[_propProviderRefSettings]; }
        }
	}
}
