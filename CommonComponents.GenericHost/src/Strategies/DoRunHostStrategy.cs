/*
 * On host activation, runs the host through the engine's published run service. If the engine does
 * not publish `IApplicationHostRunService`, nothing happens.
 */
using CommonComponents.Shared;

namespace CommonComponents.GenericHost.Strategies
{
    public class DoRunHostStrategyBase : StrategyBase
    {
        protected void RunHost(IHostEngineService engine)
        {
            IApplicationHostRunService run;

            // `TryGetService` lets a host without a run service pass activation silently instead
            // of failing.
            if (engine.HostPublishedServices.TryGetService(out run))
            {
                run.Run();
            }
        }
    }

    public class DoRunHostStrategy : DoRunHostStrategyBase
    {
        [PreHandler("ApplicationHost.Activate")]
        public void PostBuildUp(IStrategyContext context)
        {
            IHostEngineService engine = GetHostEngine(context);

            RunHost(engine);
        }
    }
}
