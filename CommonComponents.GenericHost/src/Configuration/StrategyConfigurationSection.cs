/*
 * Defines a configuration section with two child collections, "chains" and "events". Both
 * properties are created once in the static constructor, stored in a shared static property
 * collection, and read back through the base indexer. Each getter casts the stored value to the
 * collection type declared for its property.
 */
using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    public sealed class StrategyConfigurationSection : ConfigurationSection
    {
        private static readonly ConfigurationProperty _propChains;
        private static readonly ConfigurationProperty _propEvents;
        private static ConfigurationPropertyCollection _properties;

        static StrategyConfigurationSection()
        {
            // Both properties carry IsDefaultCollection, the same option their getters' attributes
            // declare.
            _propChains = new ConfigurationProperty("chains", typeof(ChainSettingsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _propEvents = new ConfigurationProperty("events", typeof(EventSettingsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propChains);
            _properties.Add(_propEvents);
        }

        [ConfigurationProperty("chains", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public ChainSettingsCollection Chains
        {
            // The cast matches the typeof given to the property, so it succeeds whenever the base
            // indexer returns that element.
            get { return (ChainSettingsCollection)base[_propChains]; }
        }

        [ConfigurationProperty("events", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public EventSettingsCollection Events
        {
            get { return (EventSettingsCollection)base[_propEvents]; }
        }
    }
}
