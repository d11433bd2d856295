/*
 * Exposes the profile entries as a section whose single property is a default collection, so
 * profile elements sit directly inside the section element with no wrapping element. Like the host
 * parameters section, it shares static metadata across instances and becomes read-only when handed
 * out as the runtime object.
 */
using System.Configuration;

namespace GARVANEX.Configuration.Sections
{
    public class ProfilesSection : ConfigurationSection
    {
        private static readonly ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propProfiles;

        static ProfilesSection()
        {
            _properties = new ConfigurationPropertyCollection();
            _propProfiles = new ConfigurationProperty(
                null,
                typeof(ProfileElementCollection),
                null,
                ConfigurationPropertyOptions.IsDefaultCollection);
            _properties.Add(_propProfiles);
        }

        protected override object GetRuntimeObject()
        {
            SetReadOnly();
            return this;
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        public ProfileElementCollection Profiles
        {
            get { return (ProfileElementCollection)base[_propProfiles]; }
            set { base[_propProfiles] = value; }
        }
    }
}
