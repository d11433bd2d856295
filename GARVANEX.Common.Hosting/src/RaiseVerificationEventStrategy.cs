/*
 * Registered as a pre-handler for ApplicationHost.Activate. It resolves the application host and
 * the strategy event service from the context's service collection. It then raises the
 * verification event with a new policy container, and HostVerificationStrategy handles that event.
 */
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;
using NamesOfEvents = GARVANEX.Common.Hosting.NamesOfEvents;

namespace GARVANEX.Common.Hosting
{
	public class RaiseVerificationEventStrategy : StrategyBase
	{
		[PreHandler("ApplicationHost.Activate")]
		public void PreHandler(IStrategyContext context)
		{
			IServiceCollection serviceCollection = GetServiceCollection(context);
			IApplicationHost applicationHost = serviceCollection.Resolve<IApplicationHost>();
			IStrategyEventService strategyEventService = serviceCollection.Resolve<IStrategyEventService>();
			IPolicyContainer policyContainer = strategyEventService.CreatePolicyContainer();
			strategyEventService.ApplyStrategyEvent(NamesOfEvents.HostVerificationEventName, policyContainer, applicationHost);
		}
	}
}
