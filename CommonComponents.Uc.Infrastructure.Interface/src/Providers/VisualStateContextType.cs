namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{

    /// <summary>
    /// Type of business logic context
    /// </summary>
    public enum VisualStateContextType
    {
        /// <summary>
        /// Context of window
        /// </summary>
        Window = 1,
        /// <summary>
        /// Context of subsystem
        /// </summary>
        Subsystem = 2,
        /// <summary>
        /// Context of unified client
        /// </summary>
        UnifiedClient = 3,
        // Other names the callers use; an alias has the value of the member it names.
        ActiveWindowContext = Window,
        Control = Window,
        SubsystemContext = Subsystem,
        UnifiedClientContext = UnifiedClient,
        Workspace = UnifiedClient
    }
}
