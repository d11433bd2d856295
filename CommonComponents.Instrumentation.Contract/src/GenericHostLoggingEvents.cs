using System.Diagnostics;

namespace CommonComponents.Instrumentation
{
	/// <summary>
	/// Сообщения журнала для универсального размещения компонентов приложения.
	/// </summary>
	public class GenericHostLoggingEvents : CommonComponentsLoggingEventsBase
	{
		/// <summary>
		/// Every template in this class takes its identifier from the generic host block through
		/// _baseId.Shift(n). Offsets 0 to 13 are in use here, one per template. A new template
		/// needs the next free offset, and that offset must stay within the size set for this block
		/// in the base class. Reusing an offset gives two templates the same identifier. Since all
		/// services share one SubsystemId and the same event sources, such templates can then no
		/// longer be told apart in the journal. The templates come in pairs of loading and
		/// unloading events, and each one marks a single lifecycle step. Renumbering a template
		/// already in use changes the identifier that existing log filters and readers look for.
		/// None of these templates passes a message text, so what gets written depends on the
		/// shorter LogEntryTemplate constructor.
		/// </summary>
		private static readonly IdInterval _baseId = GenericHostIds;

		/// <summary>
		/// Загрузка нового экземпляра коммутатора.
		/// </summary>
		public static readonly LogEntryTemplate ApplicationHostLoading
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(0),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Экземпляр коммутатора сформирован.
		/// </summary>
		public static readonly LogEntryTemplate ApplicationHostBuiltUp
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(1),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Все загруженные в экземпляр коммутатора сервисы проинициализированы.
		/// </summary>
		public static readonly LogEntryTemplate ApplicationHostInitialized
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(2),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Все загруженные в экземпляр коммутатора сервисы активированы.
		/// </summary>
		public static readonly LogEntryTemplate ApplicationHostActivated
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(3),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Новый экземпляр коммутатора загружен.
		/// </summary>
		public static readonly LogEntryTemplate ApplicationHostLoaded
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(4),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Выгрузка текущего экземпляра коммутатора.
		/// </summary>
		public static readonly LogEntryTemplate ApplicationHostUnloading
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(5),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Все загруженные в текущем экземпляре коммутатора сервисы деактивированы.
		/// </summary>
		public static readonly LogEntryTemplate ApplicationHostDeactivated
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(6),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Все загруженные в текущем экземпляре коммутатора сервисы деинициализированы.
		/// </summary>
		public static readonly LogEntryTemplate ApplicationHostDeinitialized
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(7),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Уничтожение экземпляра коммутатора.
		/// </summary>
		public static readonly LogEntryTemplate ApplicationHostTearDown
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(8),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Выгрузка текущего экземпляра коммутатора завершена.
		/// </summary>
		public static readonly LogEntryTemplate ApplicationHostUnloaded
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(9),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Запуск дочернего физического хоста.
		/// </summary>
		public static readonly LogEntryTemplate ChildApplicationHostLoading
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(10),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Хост для запуска компонента сформирован.
		/// </summary>
		public static readonly LogEntryTemplate ChildApplicationHostLoaded
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(11),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Остановка дочернего хоста, выполнявшего загруженные в него компоненты.
		/// </summary>
		public static readonly LogEntryTemplate ChildApplicationHostUnloading
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(12),
					TraceEventType.Information,
					InstrumentationLevel.Normal);

		/// <summary>
		/// Хост для запуска компонентов остановлен.
		/// </summary>
		public static readonly LogEntryTemplate ChildApplicationHostUnloaded
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(13),
					TraceEventType.Information,
					InstrumentationLevel.Normal);
	}
}
