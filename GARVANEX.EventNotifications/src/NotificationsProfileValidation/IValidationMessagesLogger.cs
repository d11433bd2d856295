using CommonComponents.Instrumentation;
using GARVANEX.EventNotifications.Instrumentation;

namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    /// <summary>
    /// Предназначен для передачи сообщений, генерируемых в процессе валидации, в класс, который формирует и сохраняет лог валидации.
    /// </summary>
    public interface IValidationMessagesLogger
    {
        /// <summary>
        /// Receives each message produced during validation.
        /// </summary>
        void LogMessage(ValidationMessage messageToBeLogged);
    }
}
