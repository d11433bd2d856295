namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Reason for close event of a window
    /// </summary>
    public enum WindowCloseReason
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// Close the unified client application
        /// </summary>
        CloseApplication        = 0,
        /// <summary>
        /// Close the Task (or Modeless ) Window because a parent was closed
        /// </summary>
        CloseOneOfParentWindow  = 1,
        /// <summary>
        /// Close only the task window
        /// </summary>
        CloseThisWindow         = 2,
        /// <summary>
        /// Terminate the unified client application.
        /// </summary>
        TerminateApplication    = 3,
        // Other names the callers use; an alias has the value of the member it names.
        None = Unknown,
        ParentClose = CloseOneOfParentWindow,
        FormCloseMethod = CloseThisWindow,
        ProcessClose = CloseThisWindow,
        UserInterface = CloseThisWindow,
        CatastrophicFailure = TerminateApplication,
        ContainerClose = TerminateApplication
    }
}
