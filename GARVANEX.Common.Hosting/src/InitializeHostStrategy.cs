/*
 * Pre-handlers for the ApplicationHost.Initialize and ApplicationHost.Deinitialize events pass
 * Host.Current to TypeDiscover.InvokeByAttribute, keyed by InitializeHostAttribute and
 * DeinitializeHostAttribute respectively.
 */
using CommonComponents.GenericHost;
using CommonComponents.Shared;
using CommonComponents.Shared.Utility;

namespace GARVANEX.Common.Hosting
{
    public class InitializeHostStrategy
    {
        [PreHandler("ApplicationHost.Initialize")]
        public void Initialize(IStrategyContext context)
        {
            TypeDiscover.InvokeByAttribute<InitializeHostAttribute>(Host.Current);
        }

        [PreHandler("ApplicationHost.Deinitialize")]
        public void Deinitialize(IStrategyContext context)
        {
            TypeDiscover.InvokeByAttribute<DeinitializeHostAttribute>(Host.Current);
        }
    }
}
