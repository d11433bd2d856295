/*
 * When the host initializes, this removes the SimpleLoggingProvider from the logging providers if
 * it is still the default, leaving room for the providers of the logging libraries.
 */
using System.Collections.Generic;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.GenericHost;
using CommonComponents.Shared;

using GARVANEX.Instrumentation.Service.Providers;
using CommonComponents.Instrumentation;
namespace GARVANEX.Instrumentation.Service.Providers
{
    /// <summary>
    /// Стратегия для удаления из списка провайдеров логгирования и событий 
    /// SimpleProvider. Используется библиотеками логгирования для загрузки
    /// инициализации своих провайдеров.
    /// </summary>
    public class ClearSimpleInstrumentationProvidersStrategy : StrategyBase
    {
        #region Strategy Pre-Handler

        [PreHandler("ApplicationHost.Initialize")]
        public void AddProvider(IStrategyContext context)
        {
            IServiceCollection sc = GetServiceCollection(context);
            IProviderService providerService = sc.Resolve<IProviderService>();

            IProviderCollection<ILoggingProvider>
                providers = providerService.GetCollection<ILoggingProvider>(true);

            ILoggingProvider loggingProvider;

            // The provider is removed only while it is the default. If another provider was made
            // default, the simple provider stays registered.
            if (providers.TryGetDefault(out loggingProvider))
            {
                if (loggingProvider is SimpleLoggingProvider)
                {
                    // Removes by type name, the same key CreateLoggingServiceStrategy used when
                    // adding it.
                    providers.Remove(typeof(SimpleLoggingProvider).Name);
                }
            }
        }
        #endregion

    }
}
