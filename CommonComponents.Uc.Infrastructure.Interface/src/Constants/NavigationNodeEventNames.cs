namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Набор имен событий, на которые навигационный узел может привязывать обработчики.
    /// </summary>
    public class NavigationNodeEventNames
    {
        /// <summary>
        /// Событие, вызывающееся при выборе узла (<see cref="CommandNodeEventArgs"/>).
        /// </summary>
        public const string SelectingNodeEvent = "NavigationNodeEvent: CommonComponents.UnifiedClient.SelectingNodeEvent";

        /// <summary>
        /// Событие, вызывающееся после использования узла (<see cref="CommandNodeEventArgs"/>).
        /// </summary>
        public const string SelectedNodeEvent = "NavigationNodeEvent: CommonComponents.UnifiedClient.SelectedNodeEvent";

        /// <summary>
        /// Событие, вызывающееся при наведении курсора мыши на представление узла (<see cref="CommandNodeEventArgs"/>).
        /// </summary>
        public const string HoverNodeEvent = "NavigationNodeEvent: CommonComponents.UnifiedClient.HoverNodeEvent";
    }
}
