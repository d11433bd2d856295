/*
 * Provides the notification monitoring settings through GetSettings.
 */
namespace GARVANEX.EventNotifications
{
    interface INotificationMonitoringSettingsProvider
    {
        NotificationMonitoringSettings GetSettings();
    }
}
