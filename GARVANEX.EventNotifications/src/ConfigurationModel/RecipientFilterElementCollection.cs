/*
 * Collection of recipientFilter elements keyed by RefRecipientName. CreateNewElement,
 * GetElementKey and ElementName give the configuration runtime what it needs to build and index
 * each child it parses.
 */
namespace GARVANEX.EventNotifications.ConfigurationModel
{
    using System.Configuration;

    
    [ConfigurationCollection(typeof(RecipientFilterElement), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName = "recipientFilter")]
    public class RecipientFilterElementCollection : ConfigurationElementCollection 
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }


        protected override ConfigurationElement CreateNewElement()
        {
            return new RecipientFilterElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((RecipientFilterElement)element).RefRecipientName;
        }


        /// <summary>
        /// This must stay equal to AddItemName, because BasicMap collections recognise their child
        /// elements by this name.
        /// </summary>
        protected override string ElementName
        {
            get {  return "recipientFilter"; }
        }

    }
}
