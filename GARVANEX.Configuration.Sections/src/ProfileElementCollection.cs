/*
 * Holds profile entries written as profile elements, creating a ProfileElement for each and keying
 * it by name through GetElementKey.
 */
using System.Configuration;

namespace GARVANEX.Configuration.Sections
{
    [ConfigurationCollection(typeof(ProfileElement), AddItemName = "profile")]
    public class ProfileElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Empty because the collection itself carries no attributes, only child entries.
        /// </summary>
        private static ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();

        public ProfileElementCollection()
        {
            AddElementName = "profile";
            ClearElementName = string.Empty;
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ProfileElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // The cast relies on every element coming from CreateNewElement.
            return ((ProfileElement)element).Key;
        }
    }
}
