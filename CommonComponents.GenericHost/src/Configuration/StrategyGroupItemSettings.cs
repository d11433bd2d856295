/*
 * Describes a strategy group configuration element with a "chains" collection and an "events"
 * collection. HostConfigToSetupConverters walks these collections to configure strategy chains and
 * event bindings. The static constructor creates both properties once and collects them.
 */
using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    public sealed class StrategyGroupItemSettings : ConfigurationElement
    {
        private static readonly ConfigurationProperty _propChains;
        private static readonly ConfigurationProperty _propEvents;
        private static ConfigurationPropertyCollection _properties;

        static StrategyGroupItemSettings()
        {
            _propChains = new ConfigurationProperty("chains", typeof(ChainSettingsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _propEvents = new ConfigurationProperty("events", typeof(EventSettingsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propChains);
            _properties.Add(_propEvents);
        }

        [ConfigurationProperty("chains", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public ChainSettingsCollection Chains
        {
            // Each item of this collection supplies a chain name and the strategies whose instance
            // types form that chain.
            get { return (ChainSettingsCollection)base[_propChains]; }
        }

        [ConfigurationProperty("events", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public EventSettingsCollection Events
        {
            // Each item of this collection supplies an event name, a chain name and a direction
            // for binding.
            get { return (EventSettingsCollection)base[_propEvents]; }
        }
    }
}
