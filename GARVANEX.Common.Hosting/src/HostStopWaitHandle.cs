using System.Threading;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// The process-wide signal that ends a console host: Run waits on it, and the console reader or a
    /// shutdown request sets it.
    /// </summary>
    internal static class HostStopWaitHandle
    {
        private static readonly ManualResetEvent _stopEvent = new ManualResetEvent(false);

        internal static void Set()
        {
            _stopEvent.Set();
        }

        internal static void Wait()
        {
            _stopEvent.WaitOne();
        }
    }
}
