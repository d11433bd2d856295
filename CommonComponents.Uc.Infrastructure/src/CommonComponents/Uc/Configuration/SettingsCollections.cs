using System.Configuration;

namespace CommonComponents.Uc.Configuration
{
    /// <summary>
    /// The provider entries of <see cref="SubsystemProvidersSection"/> (add elements keyed by name).
    /// </summary>
    public sealed class SubsystemProvidersSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new SubsystemProviderItemSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((SubsystemProviderItemSettings)element).Key;
        }
    }

    /// <summary>
    /// The subsystems a provider integrates with (add elements keyed by name).
    /// </summary>
    public sealed class SubsystemIntegrationSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new SubsystemIntegrationItemSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((SubsystemIntegrationItemSettings)element).Name;
        }
    }

    /// <summary>
    /// The navigation nodes referenced in another subsystem (add elements keyed by node).
    /// </summary>
    public sealed class SubsystemNodeSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new SubsystemNodeItemSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((SubsystemNodeItemSettings)element).Node;
        }
    }

    /// <summary>
    /// The fragments of <see cref="WindowTitleSection"/> (add elements keyed by id).
    /// </summary>
    public sealed class WindowTitleFragmentSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new WindowTitleFragmentSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((WindowTitleFragmentSettings)element).Key;
        }
    }

    /// <summary>
    /// A subsystem that a provider integrates with, and the nodes it needs there (the default collection).
    /// </summary>
    public sealed class SubsystemIntegrationItemSettings : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name { get { return (string)this["name"]; } }

        [ConfigurationProperty("publicName", DefaultValue = "")]
        public string PublicName { get { return (string)this["publicName"]; } }

        [ConfigurationProperty("required", DefaultValue = false)]
        public bool Required { get { return (bool)this["required"]; } }

        [ConfigurationProperty("", IsDefaultCollection = true)]
        public SubsystemNodeSettingsCollection NodesSettings { get { return (SubsystemNodeSettingsCollection)this[""]; } }
    }

    /// <summary>
    /// A navigation node of another subsystem, by its id.
    /// </summary>
    public sealed class SubsystemNodeItemSettings : ConfigurationElement
    {
        [ConfigurationProperty("node", IsRequired = true, IsKey = true)]
        public string Node { get { return (string)this["node"]; } }

        [ConfigurationProperty("publicName", DefaultValue = "")]
        public string PublicName { get { return (string)this["publicName"]; } }

        [ConfigurationProperty("required", DefaultValue = false)]
        public bool Required { get { return (bool)this["required"]; } }
    }
}
