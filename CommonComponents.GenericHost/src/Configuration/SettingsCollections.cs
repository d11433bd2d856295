/*
 * Declares the element collections through which System.Configuration reads the host's list
 * settings. For each list it creates the matching settings element for every entry and files that
 * entry under the element's Key. None of them passes a comparer to the base constructor, so keys
 * are compared by default equality, and for string keys letter case matters. They add no members
 * of their own: lookup, iteration and the handling of add, remove and clear all come from
 * ConfigurationElementCollection.
 */
using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    /// <summary>
    /// The element collections of the host's configuration sections, each keyed by its element's Key.
    /// Items are written as add elements (remove and clear work too), e.g. &lt;add name="..." .../&gt;.
    /// </summary>
    [ConfigurationCollection(typeof(StrategyItemSettings))]
    public sealed class StrategySettingsCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Called by the base class for each add entry it reads. The returned element then loads
        /// that entry's attributes.
        /// </summary>
        protected override ConfigurationElement CreateNewElement() { return new StrategyItemSettings(); }
        /// <summary>
        /// The cast holds because every element in this collection comes from CreateNewElement
        /// above.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) { return ((StrategyItemSettings)element).Key; }
    }

    [ConfigurationCollection(typeof(ChainItemSettings))]
    public sealed class ChainSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() { return new ChainItemSettings(); }
        protected override object GetElementKey(ConfigurationElement element) { return ((ChainItemSettings)element).Key; }
    }

    [ConfigurationCollection(typeof(EventItemSettings))]
    public sealed class EventSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() { return new EventItemSettings(); }
        protected override object GetElementKey(ConfigurationElement element) { return ((EventItemSettings)element).Key; }
    }

    [ConfigurationCollection(typeof(ServiceItemSettings))]
    public sealed class ServicesSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() { return new ServiceItemSettings(); }
        protected override object GetElementKey(ConfigurationElement element) { return ((ServiceItemSettings)element).Key; }
    }

    [ConfigurationCollection(typeof(ServerModuleItemSettings))]
    public sealed class ServerModulesSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() { return new ServerModuleItemSettings(); }
        /// <summary>
        /// As in every collection here, the key is read from the element itself, so two entries
        /// with equal keys address the same item whatever their other attributes.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) { return ((ServerModuleItemSettings)element).Key; }
    }

    [ConfigurationCollection(typeof(HostItemSettings))]
    public sealed class HostsSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() { return new HostItemSettings(); }
        protected override object GetElementKey(ConfigurationElement element) { return ((HostItemSettings)element).Key; }
    }

    /// <summary>Keyed by ContractType; the providers section's own collection, not System.Configuration's.</summary>
    [ConfigurationCollection(typeof(ProviderSettings))]
    public sealed class ProviderSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() { return new ProviderSettings(); }
        protected override object GetElementKey(ConfigurationElement element) { return ((ProviderSettings)element).Key; }
    }

    [ConfigurationCollection(typeof(ProviderInstanceSettings))]
    public sealed class ProviderOperationSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() { return new ProviderInstanceSettings(); }
        /// <summary>
        /// Returns the Key stored on the ProviderInstanceSettings element; remove entries and
        /// indexer lookups find the element by this key.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) { return ((ProviderInstanceSettings)element).Key; }
    }
}
