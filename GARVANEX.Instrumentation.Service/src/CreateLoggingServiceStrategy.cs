/*
 * Before the host builds up, this registers a SimpleLoggingProvider as the default logging
 * provider. It then creates a LoggerService for the host name over the provider service. That
 * logger is registered as ILoggerService and, wrapped in a LogWriterAdapter, as ILogWriter.
 */
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;
using CommonComponents.GenericHost;
using GARVANEX.Instrumentation.Service.Providers;
using CommonComponents.Instrumentation;
using CommonComponents.GenericHost.Utility.Instrumentation.Adapters;

using CommonComponents.Shared.Services.Internal.Logging;
namespace GARVANEX.Instrumentation.Service
{
    /// <summary>
    /// Стратегия для создания и регистрации основных
    /// сервисов логгирования.
    /// </summary>
    /// <remarks>Должна быть выполнена первой из подобных стратегий.</remarks>
    public class CreateLoggingServiceStrategy : StrategyBase
    {
        #region Strategy Pre-Handler

        [PreHandler("ApplicationHost.BuildUp")]
        public void PreBuildUp(IStrategyContext context)
        {
            IServiceCollection sc = GetServiceCollection(context);
            IProviderService providerService = sc.Resolve<IProviderService>();

            IProviderCollection<ILoggingProvider>
                providers = providerService.GetCollection<ILoggingProvider>(true);

            SimpleLoggingProvider simpleProvider = new SimpleLoggingProvider();
            // The key is the type name. ClearSimpleInstrumentationProvidersStrategy later removes
            // the provider by that same key.
            providers.Add(simpleProvider.GetType().Name, simpleProvider);
            providers.SetDefaultKey(simpleProvider.GetType().Name);

            // One logger instance backs both the ILoggerService and the ILogWriter registrations
            // below.
            LoggerService logger = new LoggerService(
                GetHostEngine(context).EngineSetup.HostName, providerService);

            sc.Add<ILoggerService>(logger);

            sc.Add<ILogWriter>(new LogWriterAdapter(
                GetHostEngine(context).EngineSetup.HostName,
                1, logger));
        }
        #endregion

    }
}
