/*
 * Defines one configuration element with two required string attributes, "name" and
 * "assemblyName", each backed by a StringValidator of minimum length 1, so an empty value fails
 * validation. The static constructor creates the property definitions once per type and gathers
 * them in a shared collection. The accessors read and write the values through the base indexer
 * with those same definitions, which the static constructor has set before any instance is used.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    public sealed class HostContractElement : ConfigurationElement
    {
        static HostContractElement()
        {
            _propName = new ConfigurationProperty("name", typeof(string), null, null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
            _propAssemblyName = new ConfigurationProperty("assemblyName", typeof(string), null, null,
                new StringValidator(1), ConfigurationPropertyOptions.IsRequired);
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propName);
            _properties.Add(_propAssemblyName);
        }

        /// <summary>
        /// Key returns the Name value, the attribute marked IsKey in the static constructor.
        /// </summary>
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

        [ConfigurationProperty("assemblyName", DefaultValue = "", Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
        public String AssemblyName
        {
            get { return (string)base[_propAssemblyName]; }
            set { base[_propAssemblyName] = value; }
        }

        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propName;
        private static readonly ConfigurationProperty _propAssemblyName;
    }
}
