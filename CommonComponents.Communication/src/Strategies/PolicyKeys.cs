namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// Ключи для политок, устанавливаемых стратегиями.
    /// </summary>
    public static class PolicyKeys
    {
        /// <summary>
        /// Ключ для запросов.
        /// </summary>
        public static readonly string Request = "Request";
        /// <summary>
        /// Ключ для ответов.
        /// </summary>
        public static readonly string Response = "Response";
    }
}
