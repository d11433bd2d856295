namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{
    /// <summary>
    /// Provider for update visual state
    /// </summary>
    public interface IUcVisualStateUpdateProvider
    {
        /// <summary>
        /// Processing priority
        /// </summary>
        /// <remarks>Larger number means more priority</remarks>
        int Priority { get; }

        /// <summary>
        /// Method for refresh
        /// </summary>
        /// <param name="info"></param>
        void Refresh(UcVisualStateRefreshInfo info);
    }
}
