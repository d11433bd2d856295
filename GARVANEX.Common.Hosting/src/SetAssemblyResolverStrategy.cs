/*
 * Registered as an ApplicationHost.Initialize pre-handler, it only calls
 * AssemblyResolver.Initialize.
 */
using CommonComponents.Shared;
using GARVANEX.Common.Asm;

namespace GARVANEX.Common.Hosting
{
    public class SetAssemblyResolverStrategy
    {
        [PreHandler("ApplicationHost.Initialize")]
        public void SetResolver(IStrategyContext context)
        {
            AssemblyResolver.Initialize();
        }
    }
}
