/*
 * Builds the path of the current user's local notification cache file, which is a SQL Server
 * Compact .sdf file under an INIAS folder in RecipientInfoProvider.ApplicationDataFolder.
 * CreateUserNotificationCachePath creates that folder the first time and logs it.
 * GetUserNotificationCacheFullPath returns the same path without touching the disk. Both append
 * the file name to a directory string that already ends with a separator.
 */
using CommonComponents.Instrumentation;
using GARVANEX.EventNotifications.Instrumentation;
using System;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;

namespace GARVANEX.EventNotifications
{
    internal static class CurrentUserNotificationCachePathCreator
    {
        /// <summary>
        /// Имя файла прикладного кэша уведомлений.
        /// </summary>
        internal const string UserNotificarionsCacheFileName = "NotificationsLocalStorage.sdf";

        /// <summary>
        /// Формирует полный путь к файлу, используемому для хранения экземпляра кэша-хранилища уведомлений,
        /// принадлежащего пользователю. 
        /// </summary>
        /// <returns>Полный путь к файлу с пропиской в имени файла.</returns>
        internal static string CreateUserNotificationCachePath()
        {           
            string directory = GetUserNotificationCacheDirectoryPath();
            // Any failure while creating the folder is rethrown as NotificationsCacheExeption,
            // with error.ToString() in the message, so the stack trace is kept in the text.
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                    // Runs only when CreateDirectory succeeded, so a log entry means the folder
                    // really was created.
                    LogCacheFolderDirectoryCreated(directory);
                }
                catch (Exception error)
                {
                    string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileCreatingCacheDirectory, error.ToString());
                    throw new NotificationsCacheExeption(message);
                }
            }

            // Example: if ApplicationDataFolder is C:\Data, the result is
            // C:\Data\INIAS\NotificationsLocalStorage.sdf.
            return directory + UserNotificarionsCacheFileName;
        }

        internal static string GetUserNotificationCacheDirectoryPath()
        {
            // The trailing separator is needed, because callers append the file name directly.
            return Path.Combine(RecipientInfoProvider.ApplicationDataFolder, "INIAS") + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Gives the same string as CreateUserNotificationCachePath but never creates the folder,
        /// so it is safe to call when only the path is needed.
        /// </summary>
        internal static string GetUserNotificationCacheFullPath()
        {
            return GetUserNotificationCacheDirectoryPath() + UserNotificarionsCacheFileName;
        }

        private static void LogCacheFolderDirectoryCreated(string cacheFolderPath)
        {
            const InstrumentationLevel methodInstrumentationLevel = InstrumentationLevel.High;
            // Returning early when High-level logging is off skips the string formatting and entry
            // allocation.
            if (!Logger.ShouldLog(methodInstrumentationLevel)) return;

            string logMessage = string.Format(CultureInfo.CurrentCulture, Messages.CacheFolderDirectoryCreated, cacheFolderPath);

            var entry = new LogEntry(EventCodes.INFO_EventCode, Messages.LogEntryTitle, logMessage)
            {
                Level = methodInstrumentationLevel,
            };

            Logger.Write(entry.AddMethodNameToEntry());
        }
    }
}
