/*
 * Reads repeated sender entries from a configuration section into SenderElement objects, keyed by
 * each element's Name so a sender can be fetched by name.
 */
using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    [ConfigurationCollection(typeof(SenderElement), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName = "sender")]
    public class SenderElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// BasicMap lets entries appear directly as sender tags rather than through add, remove and
        /// clear tags.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType { get { return ConfigurationElementCollectionType.BasicMap; } }
        protected override ConfigurationElement CreateNewElement() { return new SenderElement(); }
        protected override object GetElementKey(ConfigurationElement element) { return ((SenderElement)element).Name; }
        protected override string ElementName { get { return "sender"; } }

        /// <summary>
        /// Returns null when no sender has the given name.
        /// </summary>
        public SenderElement this[string name] { get { return (SenderElement)BaseGet(name); } }
    }
}
