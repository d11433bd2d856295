using System;
using CommonComponents.ExceptionHandling;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Ошибка -- невалидный параметр.
    /// (контракт для того чтобы вызывающая процессинг могла получить человекопонятное сообщение об ошибке)
    /// </summary>
    [Serializable]
    public class InvalidArgumentFault : NotificationServerOperationFault
    {
        /// <summary>
        /// Создание экземпляра класса.
        /// </summary>
        /// <param name="errorMessage">Сообщение об ошибке.</param>
        /// <param name="argumentName">Имя параметра с некорректным значением.</param>
        public InvalidArgumentFault(string errorMessage, string argumentName)
            :base(errorMessage)
        {
            // The error message goes to the base description; only the argument name is kept here.
            ArgumentName = argumentName;
        }

        /// <summary>
        /// Имя параметра с некорректным значением.
        /// </summary>
        public string ArgumentName { get; private set; }
    }
}
