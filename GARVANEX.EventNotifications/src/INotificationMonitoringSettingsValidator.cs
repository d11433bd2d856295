/*
 * Checks a NotificationMonitoringSettings instance; the method returns no result value.
 */
namespace GARVANEX.EventNotifications
{
    interface INotificationMonitoringSettingsValidator
    {
        void EnsureSettingsAreValid(NotificationMonitoringSettings settings);
    }
}
