/*
 * When an application host is activated, runs each child host engine of the current host through
 * the base class RunHost, one after another in the order GetChildHostEngines returns them.
 */
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Utilities;
using CommonComponents.Shared;
using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.GenericHost.Strategies
{
    public class DoRunChildHostsStrategy : DoRunHostStrategyBase
    {
        #region Handlers

        [PreHandler("ApplicationHost.Activate")]
        public void PostBuildUp(IStrategyContext context)
        {
            IHostEngineService hostEngine = GetHostEngine(context);

            foreach (IHostEngineService childHostEngine in hostEngine.GetChildHostEngines())
            {
                this.RunHost(childHostEngine);
            }
        }

        #endregion
    }
}
