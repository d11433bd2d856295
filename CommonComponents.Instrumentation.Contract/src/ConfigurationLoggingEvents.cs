using System.Diagnostics;

namespace CommonComponents.Instrumentation
{
	/// <summary>
	/// Шаблоны сообщений журнала для сервиса конфигурирования.
	/// </summary>
	public class ConfigurationLoggingEvents : CommonComponentsLoggingEventsBase
	{
		/// <summary>
		/// Offsets 0 to 9 of the configuration block are used, all at Error level. The text at
		/// offset 9 is shorter than its name and summary suggest, so the identifier is what ties
		/// that entry to the initialization of contexts and changesets. Offset 1 is the general
		/// unexpected error for this service. Offsets 5 and 7 both concern putting a changeset into
		/// effect, and they can only be told apart by identifier. A new template takes offset 10
		/// onward, inside this block.
		/// </summary>
		private static readonly IdInterval _baseId = ConfigurationIds;

		/// <summary>
		/// Ошибка выполнения выбранной операции.
		/// </summary>
		public static readonly LogEntryTemplate RunOperationError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(0),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка выполнения выбранной операции.",
					string.Empty);

		/// <summary>
		/// Непредвиденная ошибка.
		/// </summary>
		public static readonly LogEntryTemplate UnexpectedError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(1),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Непредвиденная ошибка.",
					string.Empty);

		/// <summary>
		/// Ошибка при импорте файла описателя новой версии конфигурации.
		/// </summary>
		public static readonly LogEntryTemplate ImportNewConfigurationVersionDescriptionFileError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(2),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка при импорте файла описателя новой версии конфигурации.",
					string.Empty);

		/// <summary>
		/// Ошибка создания новой версии настроек конфигурации.
		/// </summary>
		public static readonly LogEntryTemplate CreateNewConfigurationVersionSettingsError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(3),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка создания новой версии настроек конфигурации.",
					string.Empty);

		/// <summary>
		/// Ошибка загрузки динамической конфигурации.
		/// </summary>
		public static readonly LogEntryTemplate LoadDynamicConfigurationError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(4),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка загрузки динамической конфигурации.",
					string.Empty);

		/// <summary>
		/// Ошибка ввода в действие набора изменений конфигурации.
		/// </summary>
		public static readonly LogEntryTemplate ApplyConfigurationChangesetError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(5),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка ввода в действие набора изменений конфигурации.",
					string.Empty);

		/// <summary>
		/// Ошибка при получении хэша конфигурационных данных.
		/// </summary>
		public static readonly LogEntryTemplate GetConfigurationHashError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(6),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка при получении хэша конфигурационных данных.",
					string.Empty);

		/// <summary>
		/// Ошибка при попытке ввода набора изменений в действие.
		/// </summary>
		public static readonly LogEntryTemplate ErrorConfigurationChangesetByStartService
			= new LogEntryTemplate(
				 SubsystemId,
				 _baseId.Shift(7),
				 TraceEventType.Error,
				 InstrumentationLevel.Normal,
				 "Ошибка при попытке ввода набора изменений в действие.",
				 string.Empty);

		/// <summary>
		/// Ошибка при получении признака готовности к вводу набора изменений в действие.
		/// </summary>
		public static readonly LogEntryTemplate GetConfigurationChangesetReadyToApplyError
			= new LogEntryTemplate(
				 SubsystemId,
				 _baseId.Shift(8),
				 TraceEventType.Error,
				 InstrumentationLevel.Normal,
				 "Ошибка при получении признака готовности к вводу набора изменений в действие.",
				 string.Empty);

		/// <summary>
		/// Ошибка инициализации контекста изменений и набора изменений конфигурации БД.
		/// </summary>
		public static readonly LogEntryTemplate ContextsAndChangesetsInitializeError
			= new LogEntryTemplate(
				 SubsystemId,
				 _baseId.Shift(9),
				 TraceEventType.Error,
				 InstrumentationLevel.Normal,
				 "Ошибка инициализации режима.",
				 string.Empty);
	}
}
