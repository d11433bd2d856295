/*
 * During initialization, fills strategy chains and event bindings from the strategy configuration
 * section. For each configured chain, it acquires the chain by name and appends a strategy built
 * from each entry's instance type, in configuration order. Once all chains are filled, each event
 * is bound to a chain name with a direction. Both `IStrategyChainService` and
 * `IStrategyEventService` are resolved before the section is checked, so they must be registered.
 */
using CommonComponents.GenericHost.Configuration;
using CommonComponents.GenericHost.AppHost.Instrumentation;
using CommonComponents.Shared;
using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.GenericHost.Strategies
{
    public class ApplyStrategyConfigurationStrategy : ConfigurationStrategyBase
    {
        [PreHandler("ApplicationHost.Initialize")]
        public void PreBuildUp(IStrategyContext context)
        {
            IServiceCollection services = GetServiceCollection(context);
            IConfigurationSourceService configurationSource = GetConfigurationSourceService(context);
            IStrategyChainService chainService = services.Resolve<IStrategyChainService>();
            IStrategyEventService eventService = services.Resolve<IStrategyEventService>();
            StrategyConfigurationSection strategySection;

            // With no strategy section, the chains and bindings are left exactly as they were.
            if (!configurationSource.TryGetFirstSection(out strategySection))
            {
                return;
            }

            foreach (ChainItemSettings chainSettings in strategySection.Chains)
            {
                // `Acquire` is given the configured chain name, and every strategy of that entry
                // is added to the chain it returns.
                IStrategyChain chain = chainService.Acquire(chainSettings.Name);

                foreach (StrategyItemSettings strategySettings in chainSettings.Strategies)
                {
                    // `InstanceType` is the raw string from `StrategyItemSettings`. It is turned
                    // into a strategy object here.
                    chain.Add(CompositeStrategyBuilder.Build(strategySettings.InstanceType));
                }
            }

            foreach (EventItemSettings eventSettings in strategySection.Events)
            {
                eventService.AddBind(eventSettings.Name, eventSettings.ChainName, eventSettings.Direction);
            }
        }
    }
}
