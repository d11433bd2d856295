namespace CommonComponents.Communication.Transport.Remoting.Strategies
{
    /// <summary>
    /// Список событий
    /// </summary>
    public static class StrategyEvents
    {
        /// <summary>
        /// Настроека каналов хоста
        /// </summary>
        public const string ConfigureChannelHost = "Transport.Remoting.ConfigureChannelHost";

        /// <summary>
        /// Настроека клиентских каналов
        /// </summary>
        public const string ConfigureClientChannel = "Transport.Remoting.ConfigureClientChannel";
    }
}
