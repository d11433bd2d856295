/*
 * Runs before the "ApplicationHost.BuildUp" event. It creates a fresh Unity container and a
 * service collection over it, seeded with the host engine, a BuilderService, a service collection
 * factory and a new ProviderService registered as IProviderService. The collection is then stored
 * in the context's lifetime policies as a singleton under typeof(IServiceCollection).
 */
using Microsoft.Practices.Unity;

using CommonComponents.Shared;
using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.GenericHost.Strategies
{
    /// <summary>
    /// Build strategy that instantiates an <see cref="ServiceCollection"/> object for the host
    /// and registers it as a singleton.
    /// </summary>
    public class CreateServiceCollectionStrategy : StrategyBase
    {
        /// <summary>
        /// Prebuild up method.
        /// </summary>
        [PreHandler("ApplicationHost.BuildUp")]
        public void PreBuildUp(IStrategyContext context)
        {
            // The host engine and log writer are taken from the context first. The log writer is
            // shared by the collection and the factory.
            IHostEngineService hostSrv = GetHostEngine(context);
            ILogWriter logWriter = GetLogWriter(context);

            IUnityContainer container = new UnityContainer();
            // The builder and the service collection wrap the same container instance.
            IBuilderService builder = new BuilderService(container);
            IServiceCollection srvCollection = new ServiceCollection(container, logWriter);
            IServiceCollectionFactoryService serviceCollectionFactory = new ServiceCollectionFactoryService(logWriter);
            srvCollection.Add<IHostEngineService>(hostSrv);
            srvCollection.Add<IBuilderService>(builder);
            srvCollection.Add<IServiceCollectionFactoryService>(serviceCollectionFactory);
            srvCollection.AddNew<ProviderService, IProviderService>();
            var policies = context.Policies.Acquire<ILifetimePolicy>();
            // The policy key is the IServiceCollection type itself, with no name.
            policies.Add(typeof (IServiceCollection), new SingletonLifetimePolicy(srvCollection));
        }
    }
}
