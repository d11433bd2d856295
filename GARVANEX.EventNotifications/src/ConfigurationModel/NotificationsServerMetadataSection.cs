/*
 * Root configuration section named notificationsServerMetadata. Its senders collection is the
 * default collection, so sender elements sit directly inside the section without a wrapper.
 */
using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    public class NotificationsServerMetadataSection: ConfigurationSection
    {
        public const string SectionName = "notificationsServerMetadata";
        
        
        [ConfigurationProperty("senders", IsDefaultCollection = true)]
        public SenderElementCollection Senders
        {
            get { return (SenderElementCollection)base["senders"]; }
        }
    }
}
