using CommonComponents.GenericHost;
using CommonComponents.Hosting;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Класс реализует управление хостами.
    /// </summary>
    internal static class HostsManager
    {
        /// <summary>
        /// Обрабатывает пеерзагрузку всех хостов логических регионов.
        /// </summary>
        internal static void ReloadAllLogicalHosts()
        {
            // Child hosts are unloaded before loading, so old and new instances of a logical host
            // never run side by side.
            var loader = Host.Services.Get<IChildHostsLoaderService>();
            loader.UnloadChildHosts();
            loader.LoadChildHosts();
        }

        /// <summary>
        /// Обрабатывает остановку всех хостов, запущенных на рабочей станции.
        /// </summary>
        internal static void ShutDown()
        {
            // This stops the physical host process as a whole, not only its child hosts.
            PhysicalHostStarter.Instance.Shutdown();
        }
    }
}
