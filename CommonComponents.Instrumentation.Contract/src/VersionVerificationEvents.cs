using System.Diagnostics;
namespace CommonComponents.Instrumentation
{
	/// <summary>
	/// Шаблоны сообщений журнала для сервиса контроля версий.
	/// </summary>
	public class VersionVerificationEvents : CommonComponentsLoggingEventsBase
	{
		/// <summary>
		/// Offsets 0 to 9 of the version verification block are used, all at Error level with an
		/// empty second text. Some entries, such as cache cleaning at offset 3 and the notification
		/// collector at 4, have texts about notifications. They still get identifiers from this
		/// block, so they are found under the version verification range and not the notification
		/// one. A new template takes offset 10 onward, inside this block.
		/// </summary>
		private static readonly IdInterval _baseId = VersionVerificationIds;

		/// <summary>
		/// Ошибка получения сервиса проверки версий.
		/// </summary>
		public static readonly LogEntryTemplate ServiceNotFoundError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(0),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Сервис для проверки версий не найден.",
					string.Empty);

		/// <summary>
		/// Попытка запуска необработанного хоста.
		/// </summary>
		public static readonly LogEntryTemplate HostNotReadyForStartup
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(1),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Хост не готов к старту.",
					string.Empty);

		/// <summary>
		/// Ошибка запуска таймера для проведения регулярных проверок.
		/// </summary>
		public static readonly LogEntryTemplate TimerStartupError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(2),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка запуска таймера для проведения регулярных проверок.",
					string.Empty);

		/// <summary>
		/// Ошибка при выполнении чистки кэша уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate CacheCleaningError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(3),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка при выполнении чистки кэша уведомлений.",
					string.Empty);

		/// <summary>
		/// Ошибка при работе сборщика уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate RetrieveNotificationsRunError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(4),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка работы сборщика уведомлений.",
					string.Empty);

		/// <summary>
		/// Хост не прошёл контроль версий.
		/// </summary>
		public static readonly LogEntryTemplate HostCheckingVersionsFailed
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(5),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Хост не прошёл проверку.",
					string.Empty);

		/// <summary>
		/// Ошибка контроля версий компонентов приложения.
		/// </summary>
		public static readonly LogEntryTemplate VersionVerificationError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(6),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка выполнения проверки версий компонентов приложения.",
					string.Empty);

		/// <summary>
		/// Ошибка проверки компонента на актуальность версии.
		/// </summary>
		public static readonly LogEntryTemplate VerifyComponentVersionError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(7),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка проверки версий компоненты приложения на актуальность.",
					string.Empty);

		/// <summary>
		/// Ошибка при попытке получить версию компоненты.
		/// </summary>
		public static readonly LogEntryTemplate RetrieveComponentVersionError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(8),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка при попытке получить версию компоненты приложения.",
					string.Empty);

		/// <summary>
		/// Компонент не прошёл контроль версии.
		/// </summary>
		public static readonly LogEntryTemplate ComponentVerificationError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(9),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Компонент приложения не прошёл контроль версии.",
					string.Empty);
	}
}
