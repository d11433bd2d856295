/*
 * Describes a server context section with two parts: a nested "transportRules" element of type
 * RulesElement and a "transportChannels" collection. The static constructor defines both
 * properties once. The read-only getters cast the value that the base indexer holds for each
 * property.
 */
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    public sealed class ServerContextElement : ConfigurationElement
    {
        static ServerContextElement()
        {
            _propTransportRules = new ConfigurationProperty("transportRules", typeof(RulesElement), null, ConfigurationPropertyOptions.None);
            // This property is marked IsDefaultCollection, matching the attribute on
            // TransportChannels, while transportRules is created with no options.
            _propTransportChannles = new ConfigurationProperty("transportChannels", typeof(TransportChannelElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propTransportRules);
            _properties.Add(_propTransportChannles); 
        }

        [ConfigurationProperty("transportRules", Options = ConfigurationPropertyOptions.None)]
        public RulesElement TransportRules
        {
            get { return (RulesElement)base[_propTransportRules]; }
        }

        [ConfigurationProperty("transportChannels", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public TransportChannelElementCollection TransportChannels
        {
            get { return (TransportChannelElementCollection)base[_propTransportChannles]; }
        }

        private static readonly ConfigurationProperty _propTransportRules;
        private static readonly ConfigurationProperty _propTransportChannles;
        private static ConfigurationPropertyCollection _properties;
    }
}
