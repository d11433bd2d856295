using System.Diagnostics;

namespace CommonComponents.Instrumentation
{
	/// <summary>
	/// Сообщения журнала для сервиса рассылки ИЭ.
	/// </summary>
	public class NotificationLoggingEvents : CommonComponentsLoggingEventsBase
	{
		/// <summary>
		/// Offsets 0 to 30 of the notification block are used, so a new template starts at 31 and
		/// must stay within the block size set in the base class. Two pairs of templates have the
		/// same text and differ only in identifier and name: offsets 7 and 9 both read as
		/// registration in the database, and 8 and 10 both read as setting the delivery status. In
		/// the journal these can only be told apart by identifier, so their offsets must stay
		/// distinct and stable. The second text is empty in most templates. Where both texts are
		/// given, they are sometimes the same, as at offsets 29 and 30, and sometimes the second
		/// text is longer, as at 1 and 2. Severity is Warning for conditions that are retried or
		/// handled by falling back to another mode, and Error for failed operations. Offsets 11 and
		/// 12 form a pair: a Warning when the WCF provider cannot be reached and an Information
		/// entry when access is restored. Changing the level of one without the other breaks that
		/// pairing for any reader that matches on severity.
		/// </summary>
		private static readonly IdInterval _baseId = EventNotificationsIds;

		/// <summary>
		/// Не удалось выполнить операцию очитки базы данных. Будет выполнен повтор.
		/// </summary>
		public static readonly LogEntryTemplate CleaningRegistryFailed
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(0),
						TraceEventType.Warning,
						InstrumentationLevel.Normal,
						"Ошибка запуска процедуры чистки серверной базы данных.",
						string.Empty);
        
		/// <summary>
		/// Не удалось получить экземпляр сервиса извлечения уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate CacheObserverNotFound
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(1),
						TraceEventType.Warning,
						InstrumentationLevel.Normal,
						"Ошибка получения сервиса для извлечения уведомлений из локального хранилища",
						"Не удалось получить экземпляр сервиса для извлечения уведомлений из локального хранилища. Подсистема мониторинга уведомлений запущена в автономном режиме.");

		/// <summary>
		/// Возникла ошибка при вызове обработчика события AdditionCallback.
		/// </summary>
		public static readonly LogEntryTemplate AdditionCallbackError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(2),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Ошибка вызова обработчика события появления новых уведомлений",
						"Произошла ошибка во время вызова обработчика события, сигнализирующего о появлении новых уведомлений в клиентском кэше.");

		/// <summary>
		/// Установлен режим ожидания выдачи прав на получение уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate WaitingForRecipientAuthorization
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(3),
						TraceEventType.Warning,
						InstrumentationLevel.Normal,
						"Переход в режим ожидания выдачи прав на получение уведомлений",
						string.Empty);

		/// <summary>
		/// Установлен обычный режим работы подсистемы.
		/// </summary>
		public static readonly LogEntryTemplate NormalMode
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(4),
						TraceEventType.Information,
						InstrumentationLevel.Normal,
						"Переход в обычный режим работы подсистемы получения уведомлений",
						string.Empty);

		/// <summary>
		/// Ошибка при обновлении статуса пользовательской обработки локальных уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate UpdateUserProcessingStatusError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(5),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Ошибка обновления статуса пользовательской обработки уведомлений в локальном хранилище",
						string.Empty);

		/// <summary>
		/// Ошибка при обращении к локальному кэшу уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate NotificationsGettingError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(6),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Извлечение уведомлений из локального хранилища",
						string.Empty);

		/// <summary>
		/// Ошибка при обращении к хранилищу в базе данных для регистрации уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate NotificationRegistrationError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(7),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Регистрация уведомлений в базе данных",
						string.Empty);

		/// <summary>
		/// Ошибка при обращении к хранилищу в базе данных для установки информации о доставке.
		/// </summary>
		public static readonly LogEntryTemplate UpdateDeliveryStatusError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(8),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Установка статуса подтверждения доставки",
						string.Empty);

		/// <summary>
		/// Ошибка при обращении к хранилищу в базе данных для регистрации уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate NotificationRegistrationTransactionError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(9),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Регистрация уведомлений в базе данных",
						string.Empty);

		/// <summary>
		/// Ошибка при обращении к хранилищу в базе данных для установки информации о доставке.
		/// </summary>
		public static readonly LogEntryTemplate UpdateDeliveryStatusTransactionError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(10),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Установка статуса подтверждения доставки",
						string.Empty);

		/// <summary>
		/// Ошибка при обращении к серверу мониторинга бизнес-процессов.
		/// </summary>
		public static readonly LogEntryTemplate WCFNotificationsProviderCommunicationError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(11),
						TraceEventType.Warning,
						InstrumentationLevel.Normal,
						"Ошибка при обращении к WCF-провайдеру уведомлений",
						string.Empty);

		/// <summary>
		/// Доступ к серверу мониторинга бизнес-процессов восстановлен.
		/// </summary>
		public static readonly LogEntryTemplate WCFNotificationsProviderCommunicationOK
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(12),
						TraceEventType.Information,
						InstrumentationLevel.Normal,
						"Обращение к WCF-провайдеру уведомлений",
						string.Empty);

		/// <summary>
		/// Ошибка при выполнении запроса на сервере мониторинга бизнес-процессов.
		/// </summary>
		public static readonly LogEntryTemplate NotificationsServerException
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(13),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Ошибка выполнения операции на сервере мониторинга бизнес-процессов",
						string.Empty);

		/// <summary>
		/// Ошибка при определении имени текущего домена.
		/// </summary>
		public static readonly LogEntryTemplate GetCurrentDomainError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(14),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Возникла ошибка при получении имени текущего домена.",
						string.Empty);

		/// <summary>
		/// Ошибка при получении списка пользователей указанной группы.
		/// </summary>
		public static readonly LogEntryTemplate RecipientsGettingError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(15),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Ошибка получения списка пользователей указанной группы на сервере мониторинга бизнес-процессов",
						string.Empty);

		/// <summary>
		/// Ошибка при обновлении списка пользователей указанной группы.
		/// </summary>
		public static readonly LogEntryTemplate RecipientsUpdatingError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(16),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Ошибка обновления списка пользователей указанной группы на сервере мониторинга бизнес-процессов",
						string.Empty);

		/// <summary>
		/// Возникла ошибка при проверке параметра уведомления.
		/// </summary>
		public static readonly LogEntryTemplate InvalidNotificationParametersError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(17),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Некорректный параметр уведомления",
						string.Empty);

		/// <summary>
		/// Возникла ошибка при сборе метаданных уведомления.
		/// </summary>
		public static readonly LogEntryTemplate CompleteNotificationError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(18),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Ошибка при сборе метаданных уведомления",
						string.Empty);

		/// <summary>
		/// Ошибка при получении SID пользователя, обращающегося к сервису выдачи уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate CurrentUserIDGettingError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(19),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Ошибка получения SID пользователя, обратившегося к сервису выдачи уведомлений",
						string.Empty);

		/// <summary>
		///  Ошибка при получения списка получателей уведомления.
		/// </summary>
		public static readonly LogEntryTemplate NotificationRecipientsGettingSuccess
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(20),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Ошибка определения получателей уведомления",
						string.Empty);

		/// <summary>
		/// Ошибка при регистрации нотификационного профиля.
		/// </summary>
		public static readonly LogEntryTemplate NotificationProfileRegistrationError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(21),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Регистрация новой версии нотификацонного профиля в базе данных",
						string.Empty);

		/// <summary>
		/// Ошибка при мониторинге доставки уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate NotificationsStatesMonitoringFailed
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(22),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Ошибка мониторинга состояний доставки уведомлений.",
						string.Empty);

		/// <summary>
		/// Ошибка при инициализации метаданных сервера уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate MetadataInitializationFailed
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(23),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Ошибка инициализации метаданных сервера уведомлений.",
						string.Empty);

		/// <summary>
		/// Конфигурационный профиль, содержащий некорректные метаданные сервера уведомлений.
		/// </summary>
		public static readonly LogEntryTemplate InvalidMetadata
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(24),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Конфигурационный профиль, содержащий метаданные сервера уведомлений, не прошел проверку.",
						string.Empty);

		/// <summary>
		/// Ошибка при получении нотификационного профиля из базы данных.
		/// </summary>
		public static readonly LogEntryTemplate NotificationProfileGettingError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(25),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Получение нотификационного профиля из базы данных",
						string.Empty);

		/// <summary>
		/// Не удалось выполнить операцию архивирования данных. Будет выполнен повтор.
		/// </summary>
		public static readonly LogEntryTemplate ArchivingRegistryFailed
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(26),
						TraceEventType.Warning,
						InstrumentationLevel.Normal,
						"Ошибка запуска процедуры архивирования данных в серверной базе данных.",
						string.Empty);

		/// <summary>
		/// Не удалось выполнить операцию архивирования данных. Будет выполнен повтор.
		/// </summary>
		public static readonly LogEntryTemplate ArchivingFailed
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(27),
						TraceEventType.Warning,
						InstrumentationLevel.Normal,
						"Ошибка выполнения процедуры архивирования данных в серверной базе данных.",
						string.Empty);

		/// <summary>
		/// Ошибка при проверке параметров уведомления какого-либо типа.
		/// </summary>
		public static readonly LogEntryTemplate NotificationParametersValidationError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(28),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Возникла ошибка при проверке параметров уведомления",
						string.Empty);

		/// <summary>
		/// Ошибка при получении или десериализации параметра задачи-получателя уведомления.
		/// </summary>
		public static readonly LogEntryTemplate ClientRecipientTaskParameterGettingError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(29),
						TraceEventType.Warning,
						InstrumentationLevel.Normal,
						"Произошла ошибка при получении или десериализации параметра запуска пользовательской задачи",
						"Произошла ошибка при получении или десериализации параметра запуска пользовательской задачи");

		/// <summary>
		/// Ошибка при получении уведомлений из хранилища.
		/// </summary>
		public static readonly LogEntryTemplate NotificationsGettingFromServerStorageError
			= new LogEntryTemplate(
						SubsystemId,
						_baseId.Shift(30),
						TraceEventType.Error,
						InstrumentationLevel.Normal,
						"Произошла ошибка при извлечении уведомлений из хранилища",
						"Произошла ошибка при извлечении уведомлений из хранилища");
	}
}
