/*
 * Before an application host is built up, registers the log writer and the logger service supplied
 * by the base strategy helpers in the host's service collection, log writer first.
 */
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;
using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.GenericHost.Strategies.Internal
{
    public class CreateLoggingServiceStrategy : StrategyBase
    {
        #region Handlers

        [PreHandler("ApplicationHost.BuildUp")]
        public void PreBuildUp(IStrategyContext context)
        {
            IServiceCollection serviceCollection = GetServiceCollection(context);

            serviceCollection.Add<ILogWriter>(GetLogWriter(context));
            serviceCollection.Add<ILoggerService>(GetLoggerService(context));
        }

        #endregion
    }
}
