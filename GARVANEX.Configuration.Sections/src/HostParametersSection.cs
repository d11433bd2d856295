/*
 * Declares a configuration section with two optional string attributes, systemName and
 * applicationRole, each requiring at least one character when validated. The property descriptors
 * are built once in the static constructor and shared by every instance through the Properties
 * override, so the indexer reads and writes values by descriptor. When the configuration system
 * asks for the runtime object, the section locks itself against later changes.
 */
using System.Configuration;

namespace GARVANEX.Configuration.Sections
{
    public class HostParametersSection : ConfigurationSection
    {
        private static readonly ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propSystemName;
        private static readonly ConfigurationProperty _propApplicationRole;

        static HostParametersSection()
        {
            _properties = new ConfigurationPropertyCollection();
            _propSystemName = new ConfigurationProperty(
                "systemName",
                typeof(string),
                null,
                null,
                new StringValidator(1),
                ConfigurationPropertyOptions.None);
            _propApplicationRole = new ConfigurationProperty(
                "applicationRole",
                typeof(string),
                null,
                null,
                new StringValidator(1),
                ConfigurationPropertyOptions.None);
            _properties.Add(_propSystemName);
            _properties.Add(_propApplicationRole);
        }

        protected override object GetRuntimeObject()
        {
            // After this call the setters throw, so code that gets the section from the
            // configuration manager can read it but not alter it.
            SetReadOnly();
            return this;
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        public string SystemName
        {
            get { return (string)base[_propSystemName]; }
            set { base[_propSystemName] = value; }
        }

        public string ApplicationRole
        {
            get { return (string)base[_propApplicationRole]; }
            set { base[_propApplicationRole] = value; }
        }
    }
}
