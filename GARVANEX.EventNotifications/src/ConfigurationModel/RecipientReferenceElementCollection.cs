/*
 * Collection of recipient elements, each a RecipientReferenceElement identified by
 * RefRecipientName. The runtime calls CreateNewElement for every child it reads and GetElementKey
 * to index it.
 */
using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    [ConfigurationCollection(typeof(RecipientReferenceElement), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName = "recipient")]
    public class RecipientReferenceElementCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }


        protected override ConfigurationElement CreateNewElement()
        {
            return new RecipientReferenceElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((RecipientReferenceElement)element).RefRecipientName;
        }


        /// <summary>
        /// This has to match AddItemName so that BasicMap parsing accepts recipient children.
        /// </summary>
        protected override string ElementName
        {
            get { return "recipient"; }
        }
    }
}
