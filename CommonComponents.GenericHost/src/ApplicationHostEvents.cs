/*
 * Names the host lifecycle events as string constants. HostEngineSetup binds the first six in
 * pairs to three built-in chains: one event of each pair runs forward and the other backward.
 */
namespace CommonComponents.GenericHost
{
    public static class ApplicationHostEvents
    {
        public const string BuildUp = "ApplicationHost.BuildUp";
        public const string TearDown = "ApplicationHost.TearDown";
        public const string Initialize = "ApplicationHost.Initialize";
        public const string Deinitialize = "ApplicationHost.Deinitialize";
        public const string Activate = "ApplicationHost.Activate";
        public const string Deactivate = "ApplicationHost.Deactivate";
        public const string ModuleTypeLoaded = "ApplicationHost.ModuleTypeLoaded";
    }
}
