using CommonComponents.GenericHost;
using CommonComponents.Hosting;
using CommonComponents.Shared;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Стратегия загрузки и освобождения управления хостами для клиентских порогарамм.
    /// </summary>
    public class ClientHostsManagementStrategy
    {
        /// <summary>
        /// Активирует сервис управления хостами логических регионов.
        /// </summary>
        /// <param name="context">Контекст.</param>
        [PreHandler("ApplicationHost.Initialize")]
        public void LoadHostsManager(IStrategyContext context)
        {
            // Добавление сервиса для клиентских хостов;
            Host.Services.Add<IHostsManagementService>(new ClientHostsManagementService());
        }

        /// <summary>
        /// Освобождает сервис управления хостами логических регионов.
        /// </summary>
        /// <param name="context">Контекст.</param>
        [PreHandler("ApplicationHost.Deinitialize")]
        public void UnloadHostsManager(IStrategyContext context)
        {
            // Получение, остановка сервиса
            var currentService = (ClientHostsManagementService) Host.Services.Get<IHostsManagementService>();
            // The cast assumes the registered service is the ClientHostsManagementService added at
            // Initialize. Any other implementation makes the cast throw.
            currentService.StopService();
        }
    }
}
