/*
 * Lists the engine's lifecycle stages in order; the last four members are aliases sharing the
 * values of the first, third, fourth and fifth.
 */
namespace CommonComponents.GenericHost
{
    public enum HostEngineServiceStage
    {
        NotActivated,
        Activated,
        ApplicationHostReady,
        ApplicationHostUnloaded,
        DeActivated,
        New = NotActivated,
        Initialized = ApplicationHostReady,
        Deinitialized = ApplicationHostUnloaded,
        Unloaded = DeActivated
    }
}
