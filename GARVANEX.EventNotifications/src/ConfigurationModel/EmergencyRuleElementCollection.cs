/*
 * Configuration collection of emergencyRule elements, where each rule is identified by its
 * Criterion value.
 */
using System.Configuration;


namespace GARVANEX.EventNotifications.ConfigurationModel
{
    [ConfigurationCollection(typeof(EmergencyRuleElement), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName = "emergencyRule")]
    public class EmergencyRuleElementCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            // BasicMap means rules appear directly under their element name, without add, remove
            // or clear tags.
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((EmergencyRuleElement)element).Criterion ;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new EmergencyRuleElement();
        }
        

        /// <summary>
        /// This name must match AddItemName, because BasicMap parsing recognises child elements by
        /// it.
        /// </summary>
        protected override string ElementName
        {
            get { return "emergencyRule"; }
        }

    }
}
