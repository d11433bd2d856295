using CommonComponents.Shared;

namespace CommonComponents.GenericHost.Strategies
{
    /// <summary>
    /// Strategy class for service collection building
    /// </summary>
    public class AddApplicationHostRunServiceStrategy : StrategyBase
    {
        /// <summary>
        /// Prebuilds up.
        /// </summary>
        /// <param name="context">The context.</param>
        [PreHandler( "ApplicationHost.Initialize" )]
        public void PreBuildUp( IStrategyContext context )
        {
            // Registers the run service during initialization so it can be resolved through its
            // interface once the host runs.
            GetServiceCollection( context ).AddNew<ApplicationHostRunService, IApplicationHostRunService>();
        }
    }
}
