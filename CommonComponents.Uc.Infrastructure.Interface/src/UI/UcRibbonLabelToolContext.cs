using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    /// <summary>
    /// Контекст, позволяющий задать параметры для использования с кнопкой с ленточным представлением
    /// </summary>
    public class UcRibbonLabelToolContext : UcRibbonToolContext
    {
        /// <summary>
        /// Создаст новый экземпляр <see cref="UcRibbonLabelToolContext"/>
        /// </summary>
        /// <param name="owner">Контекст владельца</param>
        /// <param name="visualizationItemName">Имя части визуализации</param>
        /// <param name="commandName">Имя команды</param>
        public UcRibbonLabelToolContext(PresentationContext owner, string visualizationItemName, string commandName)
            : base(owner, visualizationItemName, commandName)
        {
        }
    }
}
