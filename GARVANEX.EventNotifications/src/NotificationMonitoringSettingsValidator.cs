/*
 * Checks notification monitoring settings and throws SettingsValidationException for null
 * settings, a provider polling interval below five seconds, or a cache cleanup interval below
 * thirty minutes. The checks run in that order and stop at the first failure.
 */
using System;
using System.Globalization;

using CommonComponents.EventNotifications;

namespace GARVANEX.EventNotifications
{
    internal class NotificationMonitoringSettingsValidator: INotificationMonitoringSettingsValidator
    {
        public void EnsureSettingsAreValid(NotificationMonitoringSettings settings)
        {
            if (settings == null)
            {
                throw new SettingsValidationException(Messages.MonitoringSettingsValidationExceptionSettingsNotSet);
            }

            // Strict less-than: exactly 5 seconds passes, while 4 seconds fails and the message
            // reports the 5-second minimum.
            if (settings.NotificationProviderPollingInterval < MinimumPollingInterval)
            {
                string exceptionMessage = string.Format(CultureInfo.CurrentCulture, Messages.MonitoringSettingsValidationExceptionPollingIntervalTooSmall, MinimumPollingInterval);
                throw new SettingsValidationException(exceptionMessage);
            }

            if (settings.NotificationsCacheCleanupInterval < MinimumCacheCleanupInterval)
            {
                string exceptionMessage = string.Format(CultureInfo.CurrentCulture, Messages.MonitoringSettingsValidationExceptionCacheCleanupIntervalTooSmall, MinimumCacheCleanupInterval);
                throw new SettingsValidationException(exceptionMessage);
            }
        }

        /// <summary>
        /// Lower bounds read by EnsureSettingsAreValid; values equal to them are valid.
        /// </summary>
        private static readonly TimeSpan MinimumPollingInterval = TimeSpan.FromSeconds(5);
        private static readonly TimeSpan MinimumCacheCleanupInterval = TimeSpan.FromMinutes(30);
    }
}
