namespace CommonComponents.Uc.Infrastructure.Interface.Services
{

    /// <summary>
    /// Event log entry level.
    /// </summary>
    public enum EventLogEntryLevel
    {
        /// <summary>
        /// a user task failure that will be displayed to the user.
        /// </summary>
        User,
        /// <summary>
        /// an administrative-related failure that will require administrator attention.
        /// </summary>
        Administrator,
        /// <summary>
        /// a diagnostic event that would generally be interesting to an administrator.
        /// </summary>
        Diagnostic,
        /// <summary>
        /// the most detailed logging level, will not be displayed on the standard client.
        /// </summary>
        Debug,
        // Other names the callers use; an alias has the value of the member it names.
        Message = User
    }
}
