namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Category of user message
    /// </summary>
    public enum MessageCategory
    {
        /// <summary>
        /// Informational message
        /// </summary>
        Info = 1,
        /// <summary>
        /// Warning information
        /// </summary>
        Exclamation = 2,
        /// <summary>
        /// Error information
        /// </summary>
        Error = 3,
        /// <summary>
        /// Question to user
        /// </summary>
        Question = 4,
        // Other names the callers use; an alias has the value of the member it names.
        Information = Info,
        Warning = Exclamation,
        UserError = Error
    }

    /// <summary>
    /// Display mode for user message
    /// </summary>
    public enum MessageDisplayMode
    {
        /// <summary>
        /// Using a message box
        /// </summary>
        ShowMessage = 0,
        /// <summary>
        /// Using a balloon type alert notification
        /// </summary>
        ShowAlert = 1,
        /// <summary>
        /// Using a message box and internal separate detail window if possible
        /// </summary>
        ShowDetails = 2, //for exceptions
        // Other names the callers use; an alias has the value of the member it names.
        Modal = ShowMessage,
        Dialog = ShowMessage,
        MessageForm = ShowMessage,
        ModalWindow = ShowMessage,
        NonModal = ShowAlert,
        Alert = ShowAlert,
        AlertWindow = ShowAlert,
        Detailed = ShowDetails
    }
}
