using System.Threading;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// A subsystem's window life cycle: once a window is closed, the child WorkItem it was shown with is
    /// terminated, so that the screen can be opened again. The termination is posted to the thread that
    /// created the service, because the window's handlers may still use that WorkItem after closing it.
    /// </summary>
    public class WindowLifecycleService : IWindowLifecycleService
    {
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public void OnLoading(UcWindowInfoPack window)
        {
        }

        public void OnLoaded(UcWindowInfoPack window)
        {
        }

        public void OnUnloading(UcWindowInfoPack window)
        {
        }

        public void OnUnloaded(UcWindowInfoPack window)
        {
            // The subsystem's own WorkItem (an isolated one) and the root stay.
            if (window.WorkItem == null || window.WorkItem is IsolatedWorkItem || window.WorkItem.Parent == null)
                return;
            if (context == null)
                window.WorkItem.Terminate();
            else
                context.Post(delegate { window.WorkItem.Terminate(); }, null);
        }
    }
}
