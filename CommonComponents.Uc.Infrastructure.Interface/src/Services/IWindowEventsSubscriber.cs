using System.ComponentModel;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Subscriber interface for window events
    /// </summary>
    public interface IWindowEventsSubscriber
    {
        /// <summary>
        /// After loading the window's window
        /// </summary>
        void OnLoad();
        /// <summary>
        /// After window's activation
        /// </summary>
        void OnActivate();
        /// <summary>
        /// After window's deactivation
        /// </summary>
        void OnDeactivate();
        /// <summary>
        /// When window is close, but prior closing occours
        /// </summary>
        /// <param name="closeContext">Window close context</param>
        /// <param name="eventArgs">e paramater close event</param>
        void OnBeforeClosing(WindowCloseContextBase closeContext, CancelEventArgs eventArgs);

        /// <summary>
        /// Before current window sub close
        /// </summary>
        /// <param name="closeContext">Window close context</param>
        void OnChildClosed(WindowCloseContextBase closeContext);
        /// <summary>
        /// During the closing
        /// </summary>
        /// <param name="closeContext">Window close context</param>
        /// <param name="eventArgs">e paramater close event</param>
        void OnClosing(WindowCloseContextBase closeContext, CancelEventArgs eventArgs);
        /// <summary>
        /// After closing
        /// </summary>
        /// <param name="closeContext">Window close context</param>
        void OnClosed(WindowCloseContextBase closeContext);
        /// <summary>
        /// After unloading the window
        /// </summary>
        void OnUnload();
    }
}
