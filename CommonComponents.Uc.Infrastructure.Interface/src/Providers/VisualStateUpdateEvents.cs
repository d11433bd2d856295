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
        SaveActiveState = 7,
        // Other names the callers use; an alias has the value of the member it names.
        PriorityChanged = RePrioritizeContexts,
        SubsystemContextChanged = ChageActiveSubsytem,
        PrivateSubsystem = ChageActiveSubsytem,
        ActiveWindowContextChanged = ChageActiveWindow,
        ActiveWindow = ChageActiveWindow,
        UnifiedClientContextChanged = ChangeUnifiedClientContext,
        Subsystem = ChangeUnifiedClientContext,
        ExplicitUpdate = ManualRefresh,
        PrivateSubsystemManager = ManualRefresh,
        AutomaticUpdate = AutoRefresh,
        Initialize = AutoRefresh,
        UpdateActiveFeature = SaveActiveState,
        // Names with no counterpart above.
        Local = 8,
        AddNewContext = 9,
        RemoveContext = 10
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
        AfterChange = 2,
        // Other names the callers use; an alias has the value of the member it names.
        None = SingleChange,
        Preparing = BeforeChange,
        Navigating = BeforeChange,
        Destroy = BeforeChange,
        Prepared = AfterChange,
        Navigated = AfterChange,
        Create = AfterChange
    }
}
