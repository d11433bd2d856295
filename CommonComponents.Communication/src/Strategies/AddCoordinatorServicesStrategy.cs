/*
 * Before "ApplicationHost.Initialize" runs, takes the service collection from the strategy context
 * and registers ContextCoordinator with the IServiceHost as the singleton implementation of
 * IContextCoordinator, so the coordinator is available once the host initializes.
 */
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Strategies
{
    public sealed class AddCoordinatorServicesStrategy : ConfigurationStrategyBase
    {
        [PreHandler("ApplicationHost.Initialize")]
        public void PreHandler(IStrategyContext context)
        {
            IServiceCollection serviceCollection = base.GetServiceCollection(context);
 
            serviceCollection.Resolve<IServiceHost>().Add(
                typeof(IContextCoordinator), 
                typeof(ContextCoordinator), 
                ServiceInstanceMode.Singleton); 
        }
    }
}
