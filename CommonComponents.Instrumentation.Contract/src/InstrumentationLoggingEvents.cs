using System.Diagnostics;

namespace CommonComponents.Instrumentation
{
	/// <summary>
	/// Сообщения жрунала для сервиса журнализации.
	/// </summary>
	public class InstrumentationLoggingEvents : CommonComponentsLoggingEventsBase
	{
		/// <summary>
		/// Identifiers come from the instrumentation block, offsets 0 and 1. Both templates are
		/// errors with an empty second text. A new entry takes offset 2 onward, inside this block.
		/// </summary>
		private static readonly IdInterval _baseId = InstrumentationIds;

		/// <summary>
		/// Ошибка работы сервиса журнализации.
		/// </summary>
		public static readonly LogEntryTemplate ServiceError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(0),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка работы сервиса логирования.",
					string.Empty);

        /// <summary>
		/// Ошибка в параметрах журнализируемого сообщения.
		/// </summary>
		public static readonly LogEntryTemplate LogEntryError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(1),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка в параметрах сообщения.",
					string.Empty);
	}
}
