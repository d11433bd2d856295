using CommonComponents.GenericHost;
using CommonComponents.Dal;
using CommonComponents.Dal.Configuration;
using CommonComponents.Instrumentation;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Модуль DAL
    /// </summary>
    public class DalEngineModule : IServerModule
    {
        /// <summary>
        /// Добавляет сервисы, предоставляемые модулем <see cref="IApplicationHost"/>
        /// </summary>
        public void AddServices ( IApplicationHost host )
        {
            /// проверка, что конфигурация счетчиков производительности проинициализирована пользовательской конфигурацией
            if (!DalPerformanceCounters.IsCreated)
            {
                // Counters are rebuilt only when not yet created, so a configuration applied
                // earlier by the host is kept and not overwritten by defaults.
                DalPerformanceCounters.ReCreate();
            }

            if (!MonitoringScope.IsInstrumentationSet)
            {
                // The logger is taken from the host only if no instrumentation was set before, so
                // an earlier binding wins.
                MonitoringScope.SetInstrumentation(host.Services.Resolve<ILoggerService>());
            }

            if (!DalConfigurationLoader.IsLoaded)
            {
                // Settings are loaded once per process; a second module registration does not
                // reload them.
                DalConfigurationLoader.ReLoad();
            }

            IDalEngineService dalEngine = null;
            IDalEngineDataSetService dalDsEngine = null;

            // Each interface is registered only when the host has none, so a service added earlier
            // by another module is kept.
            if (!host.Services.TryGet(out dalEngine))
            {
                // All four interfaces map to the same DalEngineService type and are created on
                // first request, not here.
                host.Services.AddOnDemand<DalEngineService, IDalEngineService>();
            }

            if (!host.Services.TryGet(out dalDsEngine))
            {
                host.Services.AddOnDemand<DalEngineService, IDalEngineDataSetService>();
            }

            IDalEngineQueryTmptService dalQryTmptEngine = null;
            IDalEngineMultyConnService dalMCEngine = null;

            if (!host.Services.TryGet(out dalQryTmptEngine))
            {
                host.Services.AddOnDemand<DalEngineService, IDalEngineQueryTmptService>();
            }

            if (!host.Services.TryGet(out dalMCEngine))
            {
                host.Services.AddOnDemand<DalEngineService, IDalEngineMultyConnService>();
            }
        }


        /// <summary>
        /// Позволяет получить ссылки на необходимые сервисы.
        /// </summary>
        /// <param name="host">Основанный на <see cref="IApplicationHost"/>
        /// класс, использующий данный модуль.</param>
        /// <remarks>
        /// Метод не должен создавать новые сервисы, так как они создаются в <see cref="AddServices"/>. 
        /// </remarks>
        public void Load ( IApplicationHost host )
        {
            // No deps
        }
    }
}
