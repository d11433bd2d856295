using CommonComponents.Hosting;
using CommonComponents.Shared;
using CommonComponents.GenericHost;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// A strategy for server hosts managment. Use this in a host's configuration file to enable external host management.
    /// </summary>
    public class ServerHostsManagementStrategy
    {
        /// <summary>
        /// Preinstalls the service.
        /// </summary>
        /// <param name="context">The context.</param>
        [PreHandler("ApplicationHost.Initialize")]
        public void LoadHostsManager(IStrategyContext context)
        {
            // Registered before ApplicationHost.Initialize so the service is already available
            // while the host initializes.
            Host.Services.Add<IHostsManagementService>(new ServerHostsManegementService());
        }

        /// <summary>
        /// Uninstalls the service.
        /// </summary>
        /// <param name="context">The context.</param>
        [PreHandler("ApplicationHost.Deinitialize")]
        public void UnloadHostsManager(IStrategyContext context)
        {
            // The cast requires the registered instance to be a ServerHostsManegementService; any
            // other implementation throws InvalidCastException here.
            ServerHostsManegementService service = (ServerHostsManegementService)Host.Services.Get<IHostsManagementService>();
            service.StopService();
        }
    }
}
