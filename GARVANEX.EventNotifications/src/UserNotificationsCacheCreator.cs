using CommonComponents.Instrumentation;
using GARVANEX.Common.Utils;
using GARVANEX.EventNotifications.Instrumentation;
using System;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace GARVANEX.EventNotifications
{
    /// <summary>
    /// Класс содержит функциональность по созданию и удалению прикладного кэша-хранилища уведомлений.
    /// </summary>
    public static class UserNotificationsCacheCreator
    {
        /// <summary>
        /// Имя файла исходного кэша уведомлений - то есть того, который будет копироваться
        /// в кэш уведомлений пользователя - <see cref="GARVANEX.EventNotifications.CurrentUserNotificationCachePathCreator"/>.
        /// </summary>
        internal const string NotificationsLocalCacheSourceName = "NotificationsLocalStorageSource.sdf";

        /// <summary>
        /// Метод, проверяющий, содержит ли файл, путь к которому указан в качестве аргумента,
        /// прикладной кэш уведомлений.
        /// </summary>
        /// <param name="userCachePath">Путь к проверяемому файлу, являющемуся прикладным кэшем.</param>
        /// <returns>True - если файл с указанным именем существует, иначе - False.</returns>
        public static bool UserNotificationsCacheExists(string userCachePath)
        {
            // Null or empty paths are rejected before the file system is touched.
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(userCachePath, "userCachePath");
            return File.Exists(userCachePath);
        }

        /// <summary>
        /// Метод удаляет прикладной кэш уведомлений из файла, путь к которому задан в качестве 
        /// аргумента метода. Если указанный файл не существует, то метод не производит никаких 
        /// действий.
        /// </summary>
        /// <param name="userCachePath">Путь к файлу прикладного кэша уведомлений</param>
        public static void DeleteUserNotificationsCache(string userCachePath)
        {
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(userCachePath, "userCachePath");
            // The existence check makes deleting a missing file a no-op instead of an exception.
            if (File.Exists(userCachePath)) File.Delete(userCachePath);
        }

        /// <summary>
        /// Создает прикладной кэш уведомлений - то есть экземпляра хранилища уведомлений,
        /// предназначенного для хранения рабочих копий и обработки уведомлений, адресованных пользователю.
        /// </summary>
        /// <param name="userCachePath">Путь к файлу прикладного кэша уведомлений.</param>
        /// <exception cref="ArgumentNullException">Выбрасывается если передан пустой аргумент userCachePath.</exception>
        /// <exception cref="NotificationsCacheExeption">Выбрасывается в случае, если в процессе создания прикладного кэша-хранилища уведомлений произошла ошибка.</exception>
        public static void CreateUserNotificationsCache(string userCachePath)
        {
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(userCachePath, "userCachePath");
            // The source store is looked for next to the executing assembly, not in the working
            // directory, so it must be deployed alongside the binary.
            string userCacheSourcePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), NotificationsLocalCacheSourceName);

            // A missing source throws FileNotFoundException, not NotificationsCacheExeption, so
            // callers catching only the latter will not see this case.
            if (!File.Exists(userCacheSourcePath))
            {
                string message = string.Format(CultureInfo.CurrentCulture, Messages.NotificationCacheSourceNotExists, userCacheSourcePath);
                throw new FileNotFoundException(message);
            }

            try
            {
                // overwrite is false, so an existing user store is never replaced; that case
                // arrives as an IOException and is rethrown as NotificationsCacheExeption.
                File.Copy(userCacheSourcePath, userCachePath, false);
            }
            catch(IOException error)
            {
                // Only IOException is wrapped; errors such as UnauthorizedAccessException
                // propagate unchanged.
                string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileCopyNotificationCacheSource, error);
                throw new NotificationsCacheExeption(message);
            }

            // Logged only after the copy has succeeded.
            LogUserNotificationsCacheCreating(userCachePath);
        }

        private static void LogUserNotificationsCacheCreating(string cachePath)
        {
            const InstrumentationLevel methodInstrumentationLevel = InstrumentationLevel.High;
            if (!Logger.ShouldLog(methodInstrumentationLevel)) return;

            string logMessage = string.Format(CultureInfo.CurrentCulture, Messages.NotificationsCacheSuccessfullyCreating, cachePath);

            var entry = new LogEntry(EventCodes.INFO_EventCode, Messages.LogEntryTitle, logMessage)
            {
                Level = methodInstrumentationLevel,
            };

            Logger.Write(entry.AddMethodNameToEntry());
        }
    }
}
