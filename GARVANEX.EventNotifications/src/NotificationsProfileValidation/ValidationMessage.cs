using System;
using GARVANEX.Common.Utils;

namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    /// <summary>
    /// Сообщения, генерируемые в процессе валидации, проводящейся при редактировании конфигурации сервера уведомлений
    /// </summary>
    public class ValidationMessage
    {
        /// <summary>
        /// Создает экземпляр сообщения.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="messageKind">Тип сообщения.</param>
        /// <exception cref="ArgumentException">Выбрасывается, если аргумент text является пустым.</exception>
        public ValidationMessage(string text, ValidationMessageKind messageKind)
        {
            // Empty text is rejected, so every message has readable text.
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(text, "text");

            Text = text;
            MessageKind = messageKind;
        }

        /// <summary>
        /// Текст сообщения.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Тип сообщения (ошибка/предупреждение/информативное).
        /// </summary>
        public ValidationMessageKind MessageKind { get; private set; }
    }
}
