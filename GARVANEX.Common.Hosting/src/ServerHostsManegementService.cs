/*
 * Callers queue shutdown and reload requests and return at once, while one background thread
 * started by the constructor carries them out. ShutDown and ReloadAllLogicalHosts log the request,
 * add it to the shared operations order and signal the kick event; the worker empties the order
 * each time it is kicked. StopService sets the stop event, and the worker loop ends when its next
 * wait sees it.
 */
namespace GARVANEX.Common.Hosting
{
    using System;
    using System.Threading;

    using CommonComponents.GenericHost;
    using CommonComponents.Hosting;

    /// <summary>
    /// Host management of a server host: nobody is asked, the queued requests are carried out on a
    /// worker thread, shutdown before reload, so that a child host may ask for its own reload.
    /// </summary>
    public class ServerHostsManegementService : MarshalByRefObject, IHostsManagementService, IPublishedService
    {
        private readonly HostsManagementOperationsOrder _operationsOrder = new HostsManagementOperationsOrder();
        /// <summary>
        /// Auto-reset: one wait consumes the signal, so several requests made while the worker is
        /// busy collapse into one wake-up, which is enough because the inner loop empties the whole
        /// order.
        /// </summary>
        private readonly AutoResetEvent _threadKickEvent = new AutoResetEvent(false);
        /// <summary>
        /// Manual-reset: once set it stays set, so every later wait sees the stop.
        /// </summary>
        private readonly ManualResetEvent _stopEvent = new ManualResetEvent(false);

        public ServerHostsManegementService()
        {
            Thread workerThread = new Thread(WorkerThreadProc);
            // A background thread, so it does not keep the process alive on exit.
            workerThread.IsBackground = true;
            workerThread.Start();
        }

        internal void StopService()
        {
            _stopEvent.Set();
        }

        #region IHostsManagementService Members

        public void ShutDown(string initiatorFriendlyName, string reason)
        {
            HostsManagementOperation operation = HostsManagementOperationsOrder.CreateShutDownOperation(initiatorFriendlyName, reason);
            HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ShutDownLogging.CreateOperationInitializedContext(initiatorFriendlyName, reason));
            // The operation is queued before the kick, so the worker that wakes finds it.
            _operationsOrder.Add(operation);
            _threadKickEvent.Set();
        }

        public void ReloadAllLogicalHosts(string initiatorFriendlyName, string reason)
        {
            HostsManagementOperation operation = HostsManagementOperationsOrder.CreateReloadOperation(initiatorFriendlyName, reason);
            HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ReloadAllLogicalHostsLogging.CreateOperationInitializedContext(initiatorFriendlyName, reason));
            _operationsOrder.Add(operation);
            _threadKickEvent.Set();
        }

        #endregion IHostsManagementService Members

        private void WorkerThreadProc()
        {
            WaitHandle[] eventsToWait = new WaitHandle[] { _stopEvent, _threadKickEvent };
            HostsManagementOperation operation;

            // WaitAny returns the index of the signalled handle: 0 (stop) ends the loop and 1
            // (kick) runs a pass. When both are set it reports the lower index, so stop wins.
            while (WaitHandle.WaitAny(eventsToWait) == 1)
            {
                // A shutdown comes first and ends the host; one reload serves every reload queued before it.
                while (_operationsOrder.TryGetFirstOperation(out operation))
                {
                    // Removed before it runs, so an operation that fails is not taken again on the
                    // next pass.
                    _operationsOrder.Remove(operation);
                    if (operation.Type == HostsManagementOperationTypes.ShutDown)
                    {
                        HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ShutDownLogging.CreateOperationBeginContext(operation.InitiatorFriendlyName, operation.Reason));
                        HostsManager.ShutDown();
                        HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ShutDownLogging.CreateOperationCompletedContext(operation.InitiatorFriendlyName, operation.Reason));
                        // Returning ends the worker thread, so requests queued after this are no
                        // longer carried out.
                        return;
                    }

                    // Example: with three reloads queued, the first is taken, the other two are
                    // dropped here, and a single ReloadAllLogicalHosts serves all three.
                    _operationsOrder.RemoveAllReloadOperations();
                    HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ReloadAllLogicalHostsLogging.CreateOperationBeginContext(operation.InitiatorFriendlyName, operation.Reason));
                    // A failed reload skips the completion log and moves to the next queued
                    // operation; the exception does not end the worker.
                    try
                    {
                        HostsManager.ReloadAllLogicalHosts();
                    }
                    catch (Exception)
                    {
                        // ChildHostsLoaderService has logged the failure of the host concerned.
                        continue;
                    }
                    HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ReloadAllLogicalHostsLogging.CreateOperationCompletedContext(operation.InitiatorFriendlyName, operation.Reason));
                }
            }
        }
    }
}
