using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using System.Windows.Forms;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{
    /// <summary>
    /// Interface for being notified about closening of entire application
    /// </summary>
    public interface IUnifiedClientApplicationClosingSubscriber
    {
        /// <summary>
        /// Method is similar to <see cref="System.Windows.Forms.Form.FormClosing"/> event
        /// </summary>
        /// <param name="closeReason">Reason of window close event.</param>
        /// <param name="closeOriginator">Origin of the close event</param>
        /// <param name="e">FormClosing arguments. You can cancel the event to prevent the closing. In this case no subscribers will be required to call OnApplicationClosing. You also can terminate closing process by accessing <see cref="FormClosingEventArgs.CloseReason"/> setting to CloseReason.TaskManagerClosing.</param>
        void ApplicationClosing(WindowCloseReason closeReason, WindowCloseOriginator closeOriginator, FormClosingEventArgs e);
    }
}
