using GARVANEX.Common.Utils;
using GARVANEX.EventNotifications.ConfigurationModel;

namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    /// <summary>
    /// Предоставляет методы для проверки корректности конфигурации сервера уведомлений 
    /// </summary>
    public static class NotificationProfileValidator
    {
        /// <summary>
        /// Загружает конфигурацию сервера уведомлений из указанного файла и осуществляет её проверку.
        /// </summary>
        /// <param name="filePath">Путь к файлу конфигурации сервера уведомлений</param>
        /// <param name="result">Результат проверки конфигурации</param>
        /// <returns>True - если конфигурация корректна, false - если конфигурация некорректна</returns>
        public static bool IsValid(string filePath, out string result)
        {
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(filePath, "filePath");
            // The configuration is loaded from the file and then validated; load errors come from
            // MetadataLoader, not from the validation result.
            return ProfileValidator.Validate(MetadataLoader.Load(filePath), out result);
        }

        /// <summary>
        /// Проверяет корректность указанной конфигурации.
        /// </summary>
        /// <param name="metadata">Объект, инкапсулирующий проверяемую конфигурацию</param>
        /// <param name="result">Результат проверки конфигурации</param>
        /// <returns>True - если конфигурация корректна, false - если конфигурация некорректна</returns>
        public static bool IsValid(NotificationsServerMetadataSection metadata, out string result)
        {
            ArgumentsChecker.ThrowIfIsNull(metadata, "metadata");
            return ProfileValidator.Validate(metadata, out result);
        }

        /// <summary>
        /// Вызывает ошибку. Этот метод можно использовать для добавления ошибки в результаты проверки конфигурации.
        /// </summary>
        /// <param name="message">Сообщение об ошибке</param>
        public static void RaiseError(string message)
        {
            // Empty messages are rejected before they reach the validation results.
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(message, "message");
            ProfileValidator.RaiseError(message);
        }
    }
}
