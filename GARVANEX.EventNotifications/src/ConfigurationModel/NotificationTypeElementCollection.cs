/*
 * Reads a configuration collection of notificationType entries, creating a NotificationTypeElement
 * for each and keying it by its Name, so the indexer can fetch an entry by that name. As a
 * BasicMap, entries appear directly under the "notificationType" tag rather than through add,
 * remove or clear tags.
 */
using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    [ConfigurationCollection(typeof(NotificationTypeElement),
        CollectionType = ConfigurationElementCollectionType.BasicMap,
        AddItemName = "notificationType")]
    public class NotificationTypeElementCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType =>
            ConfigurationElementCollectionType.BasicMap;

        protected override ConfigurationElement CreateNewElement()
        {
            return new NotificationTypeElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((NotificationTypeElement) element).Name;
        }

        protected override string ElementName => "notificationType";

        /// <summary>
        /// Hides the base indexer and returns null when no entry has that name.
        /// </summary>
        internal new NotificationTypeElement this[string name] =>
            (NotificationTypeElement) BaseGet(name);
    }
}
