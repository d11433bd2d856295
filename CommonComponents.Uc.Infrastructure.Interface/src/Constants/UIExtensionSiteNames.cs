namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    /// <summary>
    /// константы имен видимых областей.
    /// </summary>
    public class UIExtensionSiteNames
    {
        /// <summary>
        /// Главное меню.
        /// </summary>
        public const string MainMenu = @"MainMenu";

        /// <summary>
        /// Основаная панель инструментов.
        /// </summary>
        public const string MainToolbar = @"MainToolbar";

        /// <summary>
        /// Панель информации о текущем состоянии.
        /// </summary>
        public const string MainStatus = @"MainStatus";
    }
}
