namespace CommonComponents.Instrumentation
{
    /// <summary>
    /// Источники журнализируемых событий. 
    /// Все существующие на данный момент компоненты и сервисы в настоящее время имеют одинаковый источник, отличить их можно по полю идентификатора сообщения.
    /// </summary>
    [EventSourcesAttribute()]
    public static class EventSources
    {
        /// <summary>
        /// Источник событий универсального размещения компонентов (Generic Host) для рабочей среды.
        /// </summary>
        public const string TorrilioDevelopment = "GARVANEX.Hosting.DevelopmentConsoleHost";

        /// <summary>
        /// Источник событий Windows-службы универсального размещения компонентов (Generic Host) для рабочей среды.
        /// </summary>
        public const string TorrilioGarvanexConfigHostServer = "GARVANEX.Hosting.GARVANEXHostService";

        /// <summary>
        /// Источник событий консольного приложения универсального размещения компонентов (Generic Host) для рабочей среды.
        /// </summary>
        public const string TorrilioGarvanexConfigConsoleHost = "GARVANEX.Hosting.GARVANEXConsoleHost";

        /// <summary>
        /// Источник событий универсального размещения компонентов (Generic Host) для среды тестового контура.
        /// </summary>
        public const string TorrilioGarvanexConfigHost = "TORRILIO.GARVANEX.ConfigServer.Host";

        /// <summary>
        /// Источник событий Windows-службы рассылки ИЭ (Event Notification Service) для рабочей среды.
        /// </summary>
        public const string TorrilioGarvanexNotificationHostServer = "GARVANEX.Hosting.EventNotifications.HostService";

        /// <summary>
        /// Источник событий консольного приложения рассылки ИЭ (Event Notification Service) для рабочей среды.
        /// </summary>
        public const string TorrilioGarvanexNotificationConsoleHost = "GARVANEX.Hosting.EventNotifications.ConsoleHost";

        /// <summary>
        /// Источник событий рассылки ИЭ (Event Notification Service) для среды тестового контура.
        /// </summary>
        public const string TorrilioGarvanexNotificationHost = "TORRILIO.GARVANEX.NotificationServer.Host";

        /// <summary>
        /// Источник событий загрузчика универсального клиента (Unified Client) для рабочей среды.
        /// </summary>
        public const string TorrilioClient = "GARVANEX.Hosting.UcHost";

        /// <summary>
        /// Источник событий загрузчика универсального клиента (Unified Client) для рабочей среды.
        /// </summary>
        public const string TorrilioClientHost = "TORRILIO.Client.Host";
    }
}
