using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Исключение в EntityTranslator'е
    /// </summary>
    [Serializable]
    public class EntityTranslatorException : Exception
    {
        /// <summary>
        /// Создаст новый <see cref="EntityTranslatorException"/>
        /// </summary>
        public EntityTranslatorException()
        {
        }

        /// <summary>
        /// Создаст новый <see cref="EntityTranslatorException"/>
        /// </summary>
        /// <param name="message">Сообщение</param>
        public EntityTranslatorException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Создаст новый <see cref="EntityTranslatorException"/>
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="innerException">Внутреннее исключение</param>
        public EntityTranslatorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
