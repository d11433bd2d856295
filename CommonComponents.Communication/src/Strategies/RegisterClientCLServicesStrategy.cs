using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// A configuration strategy to register client communication layer services into Dependency Injection container.
    /// </summary>
    public sealed class RegisterClientCLServicesStrategy : GenericHost.Strategies.ConfigurationStrategyBase
    {
        /// <summary>
        /// Prehandler to register client-side services into Dependency Injection container.
        /// </summary>
        /// <param name="context">The current context.</param>
        [PreHandler("ApplicationHost.Initialize")]
        public void PreHandler(IStrategyContext context)
        {
            // Common services are registered before client services, so client registrations come
            // later.
            CommonComponents.GenericHost.IServiceCollection serviceCollection = this.GetServiceCollection(context);
            // Register common services.
            ServiceRegistrator.RegisterCommonServices(serviceCollection);
            ServiceRegistrator.RegisterClientServices(serviceCollection);
        }
    }
}
