using System.Diagnostics;

namespace CommonComponents.Instrumentation
{
	/// <summary>
	/// Сообщения журнала для сервиса хостинга. 
	/// </summary>
	public class HostingLoggingEvents : CommonComponentsLoggingEventsBase
	{
		/// <summary>
		/// Offsets 0 to 5 of the hosting block are used. Severity differs per template: Information
		/// for a start, Warning for shutdown and reload, Error for failures. A reader that filters
		/// on TraceEventType sees only part of these. A new template takes offset 6 onward, inside
		/// this block. Renumbering an existing offset changes an identifier that is already in use.
		/// </summary>
		private static readonly IdInterval _baseId = HostingIds;

		/// <summary>
		/// Физический хост успешно стартовал.
		/// </summary>
		public static readonly LogEntryTemplate PhysicalHostStarted
			= new LogEntryTemplate(
                					SubsystemId,
                					_baseId.Shift(0),
                					TraceEventType.Information,
                					InstrumentationLevel.Normal,
                					"Физический хост успешно стартовал.",
                					string.Empty);

		/// <summary>
		/// Физический хост не стартовал из-за ошибки.
		/// </summary>
		public static readonly LogEntryTemplate PhysicalHostFailed
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(1),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Физический хост не стартовал из-за ошибки.",
					string.Empty);

		/// <summary>
		/// Сервис не удалось остановить из-за ошибки.
		/// </summary>
		public static readonly LogEntryTemplate ReloadAllLogicalHosts
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(2),
					TraceEventType.Warning,
					InstrumentationLevel.Normal,
					"Сервис не удалось остановить из-за ошибки.",
					string.Empty);

		/// <summary>
		/// Инициировано завершение.
		/// </summary>
		public static readonly LogEntryTemplate ShutDownInitiated
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(3),
					TraceEventType.Warning,
					InstrumentationLevel.Normal,
					"Инициировано выключение.",
					string.Empty);

        /// <summary>
		/// Ошибка запуска логического хоста.
		/// </summary>
		public static readonly LogEntryTemplate ErrorLoadLogicalHost
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(4),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка запуска хоста.",
					string.Empty);

        /// <summary>
		/// Ошибка остановки логического хоста.
		/// </summary>
		public static readonly LogEntryTemplate ErrorUnloadLogicalHost
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(5),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка остановки хоста.",
					string.Empty);
	}
}
