namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// Список событий
    /// </summary>
    public static class StrategyEvents
    {
        /// <summary>
        /// Отправка сообщений моделью вызова на стороне клиента
        /// </summary>
        public const string ClientSubmitMessage = "Communication.ClientSubmitMessage";

        /// <summary>
        /// Обработка запроса на стороне сервера
        /// </summary>
        public const string ServerProcessMessage = "Communication.ServerProcessMessage";

        /// <summary>
        /// Инициализация хоста координатором
        /// </summary>
        public const string InitializeHostByCoordinator = "CommunicationLayer.InitializeHostByCoordinator";
    }
}
