/*
 * During host activation, reads the hosts configuration section and starts one child host for each
 * configured entry. If no section exists, nothing happens. Each entry is converted to a setup,
 * given the current logger service and passed to the engine to load.
 */
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Shared;
using CommonComponents.Shared.Services.Internal.Logging;
using CommonComponents.GenericHost.AppHost.Instrumentation;
using CommonComponents.Instrumentation;

namespace CommonComponents.GenericHost.Strategies
{
    public class ApplyChildHostsConfigurationStrategy : ConfigurationStrategyBase
    {
        [PreHandler("ApplicationHost.Activate")]
        public void PostBuildUp(IStrategyContext context)
        {
            IHostEngineService engineService = GetHostEngine(context);
            IServiceCollection services = GetServiceCollection(context);
            IConfigurationSourceService configurationSource = GetConfigurationSourceService(context);
            HostsConfigurationSection hostsConfigSection;

            // A missing hosts section is not an error, so activation simply continues without
            // child hosts.
            if (!configurationSource.TryGetFirstSection(out hostsConfigSection))
            {
                return;
            }

            foreach (HostItemSettings hostItemSettings in hostsConfigSection.HostSettings)
            {
                HostEngineSetup setup = HostConfigToSetupConverters.ConvertHostItemSettings(hostItemSettings);

                // Each child setup receives the logger resolved from this host's services, so
                // `ILoggerService` must be registered here.
                setup.ConfigureLoggerService(services.Resolve<ILoggerService>());

                engineService.LoadChildHost(setup);
            }
        }
    }
}
