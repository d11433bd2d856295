using System.Diagnostics;

namespace CommonComponents.Instrumentation
{
	/// <summary>
	/// Сообщения жрунала для универсального провайдера исключений.
	/// </summary>
	public class ExceptionHandlingLoggingEvents : CommonComponentsLoggingEventsBase
	{
		/// <summary>
		/// Only offset 0 of the exception handling block is used. It is a single general error for
		/// a failed service operation. New templates go on from offset 1, inside this block.
		/// </summary>
		private static readonly IdInterval _baseId = ExceptionHandlingIds;

		/// <summary>
		/// Ошибка в серсисной операции.
		/// </summary>
		public static readonly LogEntryTemplate ServiseOperationError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(0),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка выполнения сервисной операции.",
					string.Empty);
	}
}
