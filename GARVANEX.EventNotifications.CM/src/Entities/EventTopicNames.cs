namespace GARVANEX.EventNotifications.CM.Entities
{
    /// <summary>
    /// Notification constants for publishing outgoing events.
    /// </summary>
    public class EventTopicNames
    {
        /// <summary>
        /// Topic name for NotificastionsAdded event.
        /// </summary>
        public const string NotificastionsAdded = "GARVANEX.EventNotifications.CI.Entities.Constants.NotificastionsAdded";
        /// <summary>
        /// Topic name for NotificastionsDeleted event.
        /// </summary>
        public const string NotificastionsDeleted = "GARVANEX.EventNotifications.CI.Entities.Constants.NotificastionsDeleted";    
    }
}
