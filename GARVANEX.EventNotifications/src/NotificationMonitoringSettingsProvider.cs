using System;
using CommonComponents.Configuration;
using CommonComponents.Shared.Packaging;
using GARVANEX.Common.Exceptions;
using System.Globalization;
using CommonComponents.GenericHost;

namespace GARVANEX.EventNotifications
{
    internal class NotificationMonitoringSettingsProvider : INotificationMonitoringSettingsProvider
    {
        private IConfigurationService _configurationService;

        /// <summary>
        /// Возвращает значение интервала в виде строки - Иначе ниже обычную ошибку нельзя отловить.
        /// </summary>
        /// <returns>Значение интервала в виде строки.</returns>
        private string GetNotificationProviderPollingInteval()
        {
            // получение значения
            return GetAppSettingsElementValue("NotificationProviderPollingInteval", Messages.MonitoringIntervalNotConfigured);
        }
        
        /// <summary>
        /// Возвращает значение интервала в виде строки - Иначе ниже обычную ошибку нельзя отловить.
        /// </summary>
        /// <returns>Значение интервала в виде строки.</returns>
        private string GetUserNotificationsCacheCleanupInteval()
        {
            // получение значения
            return GetAppSettingsElementValue("UserNotificationsCacheCleanupInteval", Messages.CacheCleanupIntevalNotConfigured);
        }
      
        /// <summary>
        /// Возвращает значение количество элементов которое может принять UserNotificationProvider
        /// в виде строки - Иначе ниже обычную ошибку нельзя отловить.
        /// </summary>
        /// <returns>Количество элементов в виде строки.</returns>
        private string GetNotificationsProviderCanAcceptItemsCount()
        {
            return GetAppSettingsElementValue("NotificationsProviderCanAcceptItemsCount", Messages.NotificationsProviderItemsCountNotConfigured);
        }

        /// <summary>
        /// Fails if the appSettings section or the key is missing; an empty value is returned as it
        /// is and is then rejected by parsing.
        /// </summary>
        private string GetAppSettingsElementValue(string key, string errorMessage)
        {
            IConfigurationProfile profile = ConfigurationService.GetProfile();
            //получения разделаации о приложении
            System.Configuration.AppSettingsSection section = profile.GetSection<System.Configuration.AppSettingsSection>();

            if (section == null)
                throw new InvalidOperationException(Messages.AppSettingSectionNotFound);
            //получения значения 
            var item = section.Settings[key];

            if (item == null)
                throw new InvalidOperationException(errorMessage);

            return item.Value;
        }

        /// <summary>
        /// Возвращает настройки мониторинга.
        /// </summary>
        /// <returns>Текущие настройки мониторинга.</returns>
        public NotificationMonitoringSettings GetSettings()
        {
            string notificationMonitorPollingIntervalString = GetNotificationProviderPollingInteval();
            string userNotificationsCacheCleanupIntervalString = GetUserNotificationsCacheCleanupInteval();
            string notificationsProviderCanAcceptItemsCountString = GetNotificationsProviderCanAcceptItemsCount();

            TimeSpan notificationMonitorPollingInterval;
            //пробуем преобразовать интервал мониторинга
            if (!TimeSpan.TryParse(notificationMonitorPollingIntervalString, out notificationMonitorPollingInterval))
                throw new InvalidOperationException(string.Format(Messages.InvalidOperationExceptionMonitoringIntervalIsWrong, TimeSpan.FromMinutes(5).ToString()));

            //пробуем преобразовать интервал очистки кеша
            TimeSpan cacheCleanupInterval;
            if (!TimeSpan.TryParse(userNotificationsCacheCleanupIntervalString, out cacheCleanupInterval))
                throw new InvalidOperationException(string.Format(Messages.InvalidOperationExceptionCacheCleanupIntervalIsWrong, TimeSpan.FromMinutes(5).ToString()));

            //пробуем преобразовать количество элементов
            int notificationsProviderCanAcceptItemsCount = -1;
            if (!Int32.TryParse(notificationsProviderCanAcceptItemsCountString, out notificationsProviderCanAcceptItemsCount))
                throw new InvalidOperationException(string.Format(Messages.InvalidOperationExceptionNotificationsProviderItemsCountIsWrong));

            //проверка количества элементов
            if (notificationsProviderCanAcceptItemsCount <= 0)
                throw new InvalidOperationException(string.Format(Messages.InvalidOperationExceptionNotificationsProviderItemsCountIsWrong));

            return new NotificationMonitoringSettings(notificationMonitorPollingInterval,
                cacheCleanupInterval, notificationsProviderCanAcceptItemsCount);
        }


        private IConfigurationService ConfigurationService
        {
            get
            {
                // The service is resolved once and kept; later calls reuse the stored reference.
                if (_configurationService == null &&
                    !Host.Services.TryGet(out _configurationService))
                {
                    throw new CannotResolveServiceException(
                        String.Format(CultureInfo.CurrentCulture, Messages.CannotResolveServiceExceptionServiceNotRegistered,
                        typeof(IConfigurationService).FullName));
                }

                return _configurationService;
            }
        }
    }
}
