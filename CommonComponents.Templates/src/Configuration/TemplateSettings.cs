/*
 * Describes one configuration element with a required key attribute "name" and an optional
 * "initialcatalog" attribute, read through System.Configuration. The static constructor builds
 * both ConfigurationProperty objects once for all instances. Name and InitialCatalog then read and
 * write their values through the base indexer, keyed by those shared objects rather than by
 * attribute strings.
 */
using System;
using System.Configuration;

namespace CommonComponents.Templates.Configuration
{
    public sealed class TemplateSettings
        : ConfigurationElement
    {
        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propName;
        private static readonly ConfigurationProperty _propInitialCatalog;

        static TemplateSettings()
        {
            // "name" must be present and acts as the element's key within a collection, and
            // StringValidator(1) rejects values shorter than one character.
            _propName = new ConfigurationProperty("name", typeof(String), null, null, new StringValidator(1), ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
            _propInitialCatalog = new ConfigurationProperty("initialcatalog", typeof(String));
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propName);
            _properties.Add(_propInitialCatalog);
        }

        [ConfigurationProperty(
                              "name"
                              , Options = ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey
                              , DefaultValue = "")]
        public String Name
        {
            get
            {
                return (String)base[_propName];
            }
            set
            {
                base[_propName] = value;
            }
        }

        [ConfigurationProperty(
                              "initialcatalog"
                                    , Options = ConfigurationPropertyOptions.None)]
        public String InitialCatalog
        {
            get
            {
                return (String)base[_propInitialCatalog];
            }
            set
            {
                base[_propInitialCatalog] = value;
            }
        }

        /// <summary>
        /// Internal identifier for the element; it returns the same value as Name.
        /// </summary>
        internal String Key
        {
            get { return this.Name; }
        }
    }
}
