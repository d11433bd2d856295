using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// Регистрирует все общие, клиентские и серверные сервисы.
    /// </summary>
    public sealed class RegisterAllCLServicesStrategy : ConfigurationStrategyBase
    {
        /// <summary>
        /// Обработчик предварительных действий стратегии, который производит регистрацию всех сервисов независимо от подключенных <see cref="ServicesOptions"/>.
        /// </summary>
        /// <param name="context">Контекст выполнения цепочки обязанностей.</param>
        [PreHandler("ApplicationHost.Initialize")]
        public void PreHandler(IStrategyContext context)
        {
            // Registers every group regardless of the configured service options; the order is
            // common, then client, then server, so the later groups can rely on the common
            // services.
            IServiceCollection serviceCollection = GetServiceCollection(context);

            ServiceRegistrator.RegisterCommonServices(serviceCollection);
            ServiceRegistrator.RegisterClientServices(serviceCollection);
            ServiceRegistrator.RegisterServerServices(serviceCollection);
        }
    }
}
