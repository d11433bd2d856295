/*
 * Immutable holder for the provider polling interval, the cache cleanup interval and the maximum
 * package size. The constructor stores the values without checking them.
 */
using System;

namespace GARVANEX.EventNotifications
{
    class NotificationMonitoringSettings
    {
        public NotificationMonitoringSettings(
            TimeSpan notificationProviderPollingInterval,
            TimeSpan notificationsCacheCleanupInterval,
            int maxPackageSize)
        {
            NotificationProviderPollingInterval = notificationProviderPollingInterval;
            NotificationsCacheCleanupInterval = notificationsCacheCleanupInterval;
            MaxPackageSize = maxPackageSize;
        }

        public TimeSpan NotificationProviderPollingInterval { get; private set; }
        public TimeSpan NotificationsCacheCleanupInterval { get; private set; }
        /// <summary>
        /// Not validated here, so zero or a negative value survives. Packer.CreatePackages would
        /// reject such a value if it were passed as maxPackageCount.
        /// </summary>
        internal int MaxPackageSize { get; private set; }
    }
}
