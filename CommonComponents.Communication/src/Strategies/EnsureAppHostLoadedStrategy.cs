using System;
using CommonComponents.Communication.Properties;
using CommonComponents.Communication.Server;
using CommonComponents.Communication.Utility;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// Обязательная инициализация и загрузка прикладной подсистемой запрашиваемой подсистемы через процесс приложения хоста
    /// </summary>
    public class EnsureAppHostLoadedStrategy : ConfigurationStrategyBase
    {

        /// <summary>
        /// Обработчик предварительных действий стратегии, который
        /// производит проверку наличия запрашиваемой подсистемы через процесс хоста приложения. В случае отсутствия 
        /// такой подсистемы, загрузит ее
        /// </summary>
        /// <param name="context">
        /// Контекст выполнения цепочки обязанностей.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// Бросается, если секция настроек хостов или настройки запрошенного хоста не найдены.
        /// </exception>
        [PreHandler]
        public void PreHandler(IStrategyContext context)
        {
            // The host request must have been placed in the policies by an earlier step.
            InitializeHostRequest initHostRequest = context.Policies.Acquire<ILifetimePolicy>().Get(typeof(InitializeHostRequest)).GetValue<InitializeHostRequest>();

            ContextGuard.PolicyNotNull(initHostRequest, typeof(InitializeHostRequest));

            IHostEngineService hostEngine = GetHostEngine(context);

            // An already loaded child host with the same name (matched ordinally) is reused, so
            // repeated requests never load a second copy.
            foreach (IHostEngineService curChildEngineHost in hostEngine.GetChildHostEngines())
            {
                if (string.Equals(curChildEngineHost.EngineSetup.HostName, initHostRequest.HostName, StringComparison.Ordinal))
                {
                    context.Existing = curChildEngineHost;
                    return;
                }
            }

            IConfigurationSourceService configService = GetConfigurationSourceService(context);
            HostsConfigurationSection hostSection = null;
            if (!configService.TryGetFirstSection(out hostSection))
            {
                // Thrown when the hosts section is missing.
                throw new InvalidOperationException();
            }
            foreach (HostItemSettings curHostItem in hostSection.HostSettings)
            {
                // The first host entry with a matching name is loaded; later duplicates are
                // ignored.
                if (string.Equals(curHostItem.Name, initHostRequest.HostName, StringComparison.Ordinal))
                {
                    HostEngineSetup setup = HostConfigToSetupConverters.ConvertHostItemSettings(curHostItem);
                    ILoggerService loggerService = GetServiceCollection(context).Resolve<ILoggerService>();
                    // The new child host is given this host's logger service before it is loaded.
                    setup.ConfigureLoggerService(loggerService);

                    context.Existing = hostEngine.LoadChildHost(setup);
                    return;
                }

            }

            // Thrown when no host entry carries the requested name.
            throw new InvalidOperationException();
        }
    }
}
