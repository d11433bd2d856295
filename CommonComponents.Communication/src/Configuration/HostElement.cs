/*
 * Describes one host of a virtual context. It has a required, non-empty "hostName" that serves as
 * the key, a required, non-empty "description", and an optional boolean "isDefault". The static
 * constructor creates the property definitions once, and the accessors go through the base indexer
 * with them. ContextCoordinator reads these entries in configuration order: it treats the first
 * one with IsDefault set as the default host, and it matches HostName ordinally and
 * case-sensitively against a requested instance name.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    public sealed class HostElement : ConfigurationElement
    {
        static HostElement()
        {
            _propHostName = new ConfigurationProperty("hostName", typeof(string), null, null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
            _propDescription = new ConfigurationProperty("description", typeof(string), null, null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired);
            // isDefault has no validator and is not required, so an element without the attribute
            // reads back false instead of failing.
            _propIsDefault = new ConfigurationProperty("isDefault", typeof(bool), false, null,
                null, ConfigurationPropertyOptions.None);
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propHostName);
            _properties.Add(_propDescription);
            _properties.Add(_propIsDefault);
        }

        internal string Key
        {
            get { return HostName; }
        }

        [ConfigurationProperty("hostName", DefaultValue = "", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
        public String HostName
        {
            get { return (string)base[_propHostName]; }
            set { base[_propHostName] = value; }
        }

        [ConfigurationProperty("description", DefaultValue = "", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
        public String Description
        {
            get { return (string)base[_propDescription]; }
            set { base[_propDescription] = value; }
        }

        [ConfigurationProperty("isDefault", DefaultValue = "false", Options = ConfigurationPropertyOptions.None)]
        public bool IsDefault
        {
            get { return (bool)base[_propIsDefault]; }
            set { base[_propIsDefault] = value; }
        }

        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propHostName;
        private static readonly ConfigurationProperty _propDescription;
        private static readonly ConfigurationProperty _propIsDefault;
    }
}
