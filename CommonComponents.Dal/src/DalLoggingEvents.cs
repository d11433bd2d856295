using System.Diagnostics;
using CommonComponents.Instrumentation;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Константы Id.
    /// </summary>
    internal class DalLoggingEvents : CommonComponentsLoggingEventsBase
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public DalLoggingEvents()
            : base()
        {

        }

        /// <summary>
        /// Базовый идентификатор.
        /// </summary>
        private static readonly IdInterval _baseId = DalIds;

        /// <summary>
        /// Шаблон сообщения.
        /// </summary>
        public static readonly LogEntryTemplate DalServiceInfoMessage = new LogEntryTemplate((short)TraceLogKind.DALCategory, _baseId.Shift(0), TraceEventType.Information, InstrumentationLevel.Minimal);

        /// <summary>
        /// Шаблон сообщения об ошибке.
        /// </summary>
        public static readonly LogEntryTemplate DalServiceErrorMessage = new LogEntryTemplate((short)TraceLogKind.DALCategory, _baseId.Shift(1), TraceEventType.Error, InstrumentationLevel.Minimal);

        /// <summary>
        /// Шаблон детального сообщения.
        /// </summary>
        public static readonly LogEntryTemplate DalServiceMessage = new LogEntryTemplate((short)TraceLogKind.DALCategory, _baseId.Shift(2), TraceEventType.Information, InstrumentationLevel.Normal);

        /// <summary>
        /// Шаблон стартового сообщения.
        /// </summary>
        public static readonly LogEntryTemplate DalServiceStartMessage = new LogEntryTemplate((short)TraceLogKind.DALCategory, _baseId.Shift(10), TraceEventType.Information, InstrumentationLevel.Minimal);

        /// <summary>
        /// Шаблон сообщения о получении соединения.
        /// </summary>
        public static readonly LogEntryTemplate DalServiceGetConnectionMessage = new LogEntryTemplate((short)TraceLogKind.DALCategory, _baseId.Shift(11), TraceEventType.Information, InstrumentationLevel.Normal);

        /// <summary>
        /// Шаблон сообщения о выполнении.
        /// </summary>
        public static readonly LogEntryTemplate DalServiceExecuteMessage = new LogEntryTemplate((short)TraceLogKind.DALCategory, _baseId.Shift(12), TraceEventType.Information, InstrumentationLevel.Verbose);

        /// <summary>
        /// Шаблон сообщения о чтении данных.
        /// </summary>
        public static readonly LogEntryTemplate DalServiceProcessResultsMessage = new LogEntryTemplate((short)TraceLogKind.DALCategory, _baseId.Shift(13), TraceEventType.Information, InstrumentationLevel.Verbose);

        /// <summary>
        /// Шаблон конечного сообщения.
        /// </summary>
        public static readonly LogEntryTemplate DalServiceStopMessage = new LogEntryTemplate((short)TraceLogKind.DALCategory, _baseId.Shift(14), TraceEventType.Information, InstrumentationLevel.Minimal);
    }
}
