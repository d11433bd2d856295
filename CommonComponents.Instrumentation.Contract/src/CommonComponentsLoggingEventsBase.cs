namespace CommonComponents.Instrumentation
{
	/// <summary>
	/// Базовый класс для формирующих сообщений журнала 
	/// идентификаторов общих компонент.
	/// </summary>
	public class CommonComponentsLoggingEventsBase
	{
        /// <summary>
		/// Идентификатор компоненты журналирования.
		/// </summary>
		public const short SubsystemId = (short)1;

        /// <summary>
        /// Интервал идентификаторов для сообщений модуля универсального размещения компонентов приложения (Generic Host).
        /// </summary>
        public static readonly IdInterval GenericHostIds = new IdInterval(38000, 200);

        /// <summary>
        /// Интервал идентификаторов для сообщений сервиса универсального клиента (Unified Client).
        /// </summary>
        public static readonly IdInterval UnifiedClientIds = GenericHostIds.NextInterval(200);

        /// <summary>
        /// Интервал идентификаторов для сообщений сервиса размещения.
        /// </summary>
        public static readonly IdInterval HostingIds = UnifiedClientIds.NextInterval(100);

        /// <summary>
        /// Интервал идентификаторов для сообщений сервиса авторизации.
        /// </summary>
        public static readonly IdInterval AuthorizationIds = HostingIds.NextInterval(100);

        /// <summary>
        /// Интервал идентификаторов для сообщений сервиса журнализации.
        /// </summary>
        public static readonly IdInterval InstrumentationIds = AuthorizationIds.NextInterval(100);

        /// <summary>
        /// Интервал идентификаторов для сообщений сервиса обработки ошибок.
        /// </summary>
        public static readonly IdInterval ExceptionHandlingIds = InstrumentationIds.NextInterval(100);

        /// <summary>
        /// Интервал идентификаторов для сообщений сервиса конфигурирования.
        /// </summary>
        public static readonly IdInterval ConfigurationIds = ExceptionHandlingIds.NextInterval(100);

        /// <summary>
        /// Интервал идентификаторов для сообщений сервиса контроля версий.
        /// </summary>
        public static readonly IdInterval VersionVerificationIds = ConfigurationIds.NextInterval(100);

        /// <summary>
        /// Интервал идентификаторов для сообщений сервиса рассылки извещений.
        /// </summary>
        public static readonly IdInterval EventNotificationsIds = VersionVerificationIds.NextInterval(100);

        /// <summary>
        /// Интервал идентификаторов для сообщений сервиса управления доступом к данным (Data Access Layer).
        /// </summary>
        public static readonly IdInterval DalIds = EventNotificationsIds.NextInterval(100);

        /// <summary>
        /// Интервал идентификаторов для сообщений сервиса редактора статической навигации (Static Navigation). 
        /// </summary>
        public static readonly IdInterval NavigatorIds = DalIds.NextInterval(100);
	}
}
