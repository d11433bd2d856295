/*
 * Defines one profile entry, identified by a required name attribute that is also its collection
 * key. Its metadata is built once statically and exposed through Properties.
 */
using System.Configuration;

namespace GARVANEX.Configuration.Sections
{
    public class ProfileElement : ConfigurationElement
    {
        private static readonly ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propName;

        static ProfileElement()
        {
            _properties = new ConfigurationPropertyCollection();
            // IsKey makes name the identity used when entries are compared or merged, and
            // IsRequired makes a profile without a name attribute fail to load.
            _propName = new ConfigurationProperty(
                "name",
                typeof(string),
                null,
                null,
                new StringValidator(1),
                ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);
            _properties.Add(_propName);
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        internal string Key => Name;

        public string Name
        {
            get { return (string)base[_propName]; }
            set { base[_propName] = value; }
        }
    }
}
