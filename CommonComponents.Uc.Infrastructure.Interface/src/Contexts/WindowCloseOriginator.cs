namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Origin of close event
    /// </summary>
    public enum WindowCloseOriginator
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// Unified Client
        /// </summary>
        UcInfrastructure    = 0,
        /// <summary>
        /// User
        /// </summary>
        User                = 1,
        /// <summary>
        /// Application
        /// </summary>
        Application         = 2,
        // Other names the callers use; an alias has the value of the member it names.
        None = Unknown,
        UnifiedClient = UcInfrastructure,
        WindowManager = UcInfrastructure,
        Framework = UcInfrastructure
    }
}
