/*
 * Describes one named virtual context: a required, non-empty "name" used as the key, and a default
 * collection of host entries under "hosts". ContextCoordinator finds a virtual context by
 * comparing Name ordinally with the requested name. It then walks ChildHosts to list the hosts,
 * pick the default one or match a host name.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    public sealed class VirtualContextElement : ConfigurationElement
    {
        static VirtualContextElement()
        {
            _propName = new ConfigurationProperty("name", typeof(string), null, null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
            _propChildHosts = new ConfigurationProperty("hosts", typeof(HostElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection); 
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propName);
            _properties.Add(_propChildHosts);
        }

        internal string Key
        {
            get { return Name; }
        }

        [ConfigurationProperty("name", DefaultValue = "", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
        public String Name
        {
            get { return (string)base[_propName]; }
            set { base[_propName] = value; }
        }

        [ConfigurationProperty("hosts", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public HostElementCollection ChildHosts
        {

            // Read-only; hosts are reached through the returned collection.
            get { return (HostElementCollection)base[_propChildHosts]; }
        }

        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propName;
        private static readonly ConfigurationProperty _propChildHosts;
    }
}
