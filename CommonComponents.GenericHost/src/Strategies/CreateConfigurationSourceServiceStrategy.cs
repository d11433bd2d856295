/*
 * During initialization, registers the standard configuration source as an on-demand singleton
 * under `IConfigurationSourceService`. The source is built only when it is first resolved.
 */
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Shared;

namespace CommonComponents.GenericHost.Strategies
{
    public class CreateConfigurationSourceServiceStrategy : StrategyBase
    {
        [PreHandler("ApplicationHost.Initialize")]
        public void PreBuildUp(IStrategyContext context)
        {
            IServiceCollection services = GetServiceCollection(context);

            // Throws if a configuration source is already registered. Strategies that call
            // `GetConfigurationSourceService` need this registration.
            services.AddOnDemand<HostStandartExeConfigurationSourceService, IConfigurationSourceService>();
        }
    }
}
