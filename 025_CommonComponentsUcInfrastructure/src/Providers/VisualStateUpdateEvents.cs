namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{
    /// <summary>
    /// Select event for update visual state environment
    /// </summary>
    public enum VisualStateUpdateEvent
    {
        /// <summary>
        /// Update priority of context
        /// </summary>
        RePrioritizeContexts = 1,
        /// <summary>
        /// Change active subsystem, and update environment
        /// </summary>
        ChageActiveSubsytem = 2,
        /// <summary>
        /// Change active window, and update environment
        /// </summary>
        ChageActiveWindow = 3,
        /// <summary>
        /// Change active context of unified client
        /// </summary>
        ChangeUnifiedClientContext = 4,
        /// <summary>
        /// Manual update environment
        /// </summary>
        ManualRefresh = 5,
        /// <summary>
        /// System update environment
        /// </summary>
        AutoRefresh = 6,
        /// <summary>
        /// Save update environment
        /// </summary>
        SaveActiveState = 7
    }

    /// <summary>
    /// Step for change visual environment
    /// </summary>
    public enum VisualStateUpdateStageEvent
    {
        /// <summary>
        /// This stage uses for single changes, such as one of <see cref="VisualStateUpdateEvent"/>
        /// </summary>
        SingleChange = 0,

        /// <summary>
        /// The step for pretreatment notification changes
        /// </summary>
        BeforeChange = 1,

        /// <summary>
        /// Step for post-processing the notifications of changes
        /// </summary>
        AfterChange = 2
    }
}
