namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Набор имен используемых в UnifiedClient провайдеров визуализации навигационных узлов
    /// </summary>
    public sealed class NavigationNodeVisualisationProviderNames
    {
        /// <summary>
        /// Имя стандартного провайдера 
        /// </summary>
        public const string StandartProvider = "NavigationNodeVisualisationProvider: CommonComponents.UnifiedClient.Standart";
    }
}
