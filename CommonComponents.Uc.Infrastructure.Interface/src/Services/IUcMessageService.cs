using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using System.Windows.Forms;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Service for showing the user messages
    /// </summary>
    public interface IUcMessageService
    {
        /// <summary>
        /// Method to show a message to user
        /// </summary>
        /// <param name="message">A info container contains message data</param>
        void Show(MessageInfoContext message);
        /// <summary>
        /// Show information message
        /// </summary>
        /// <param name="message">A info container contains message data</param>
        void ShowInfo(MessageInfoContext message);
        /// <summary>
        /// ShowExclamation
        /// </summary>
        /// <param name="message">A info container contains message data</param>
        void ShowExclamation(MessageInfoContext message);
        /// <summary>
        /// ShowError
        /// </summary>
        /// <param name="message">A info container contains message data</param>
        void ShowError(MessageInfoContext message);
        /// <summary>
        /// ShowQuestion
        /// </summary>
        /// <param name="message">A info container contains message data</param>
        DialogResult ShowQuestion(MessageInfoContext message);
    }
}
