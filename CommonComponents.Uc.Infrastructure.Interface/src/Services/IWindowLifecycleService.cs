namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface
    /// </summary>
    public interface IWindowLifecycleService
    {

        /// <summary>
        /// Method to load a window
        /// </summary>
        void OnLoading(UcWindowInfoPack window);

        /// <summary>
        /// Method after load a window
        /// </summary>
        /// <param name="window"></param>
        void OnLoaded(UcWindowInfoPack window);

        /// <summary>
        /// Method before unload a window
        /// </summary>
        /// <param name="window"></param>
        void OnUnloading(UcWindowInfoPack window);

        /// <summary>
        /// Method to unload a window
        /// </summary>
        /// <param name="window"></param>
        void OnUnloaded(UcWindowInfoPack window);
    }
}
