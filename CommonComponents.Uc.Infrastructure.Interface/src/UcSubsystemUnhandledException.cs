using System;
using System.Runtime.Serialization;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface
{
    /// <summary>
    /// Исключение в UnifiedClient - подсистеме, служащее для сообщений о необработанных исключениях.
    /// </summary>
    [Serializable()]
    public class UcSubsystemUnhandledException: UcUnhandledException
    {
        /// <summary>
        /// The subsystem and event name are kept only in fields.
        /// </summary>
        private SubsystemInstanceInfoContext subsystem;
        private string eventName;

        /// <summary>
        /// Создает исключение
        /// </summary>
        public UcSubsystemUnhandledException(): base()
        {
        }

        /// <summary>
        /// Создает исключение с указанием имени подсистемы и имени события, в котором оно возникло.
        /// </summary>
        /// <param name="subsystem">Контекст подсистемы.</param>
        /// <param name="eventName">Имя события.</param>
        public UcSubsystemUnhandledException(SubsystemInstanceInfoContext subsystem, string eventName): base()
        {
            // Null values are accepted as they are, so Subsystem and EventName may be null for
            // consumers.
            this.subsystem = subsystem;
            this.eventName = eventName;
        }

        /// <summary>
        /// Создает исключение с указанием имени подсистемы, имени события, в котором оно возникло и сообщением.
        /// </summary>
        /// <param name="message">Исходное сообщение для нового исключения.</param>
        /// <param name="subsystem">Контекст подсистемы.</param>
        /// <param name="eventName">Имя события.</param>
        public UcSubsystemUnhandledException(SubsystemInstanceInfoContext subsystem, string eventName, string message): base(message)
        {
            this.subsystem = subsystem;
            this.eventName = eventName;
        }

        /// <summary>
        /// Создает исключение с указанием имени подсистемы, имени события, в котором оно возникло, сообщением и вложенным исключением.
        /// </summary>
        /// <param name="subsystem">Имя подсистемы, в которой возникло исключение.</param>
        /// <param name="eventName">Имя события, в котором возникло исключение.</param>
        /// <param name="message">Исходное сообщение для нового исключения.</param>
        /// <param name="inner">Исключение, породившее данное исключение.</param>
        public UcSubsystemUnhandledException(SubsystemInstanceInfoContext subsystem, string eventName, string message, Exception inner): base(message,inner)
        {
            // The inner exception is passed on to the base, so the original cause stays in
            // InnerException.
            this.subsystem = subsystem;
            this.eventName = eventName;
        }

        /// <summary>
        /// Агрегирует исключение из данных сериализации и контекста потока.
        /// </summary>
        /// <param name="info">Объект SerializationInfo.</param>
        /// <param name="context">Контекст потока.</param>
        protected UcSubsystemUnhandledException(
           SerializationInfo info,
           StreamingContext context): base(info, context)
        {
        }

        /// <summary>
        /// Контекст подсистемы, в которой возникло исключение.
        /// </summary>
        public SubsystemInstanceInfoContext Subsystem
        {
            get { return subsystem; }
        }

        /// <summary>
        /// Имя события, в котором возникло исключение.
        /// </summary>
        public string EventName
        {
            get { return eventName; }
        }
    }
}
