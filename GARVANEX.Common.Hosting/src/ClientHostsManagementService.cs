/*
 * Queues shutdown and reload requests that arrive through the hosts management interface and turns
 * them into repeated modal questions to the user on a dedicated worker thread. ShutDown and
 * ReloadAllLogicalHosts validate and log the request, start the worker on first use, add the
 * operation to the shared operations order and signal the kick event. The worker wakes on that
 * event, on the stop event or every five seconds, and takes the actual operation from the order.
 * It shows a dialog for that operation, then waits the number of minutes the user chose before
 * asking again. The asking routines log each notice and each delay per operation type.
 */
namespace GARVANEX.Common.Hosting
{
    using System;
    using System.Threading;
    using System.Globalization;
    using System.Windows.Forms;
    using System.Diagnostics;
    
    using CommonComponents.Hosting;
    using CommonComponents.GenericHost;


    public class ClientHostsManagementService : MarshalByRefObject, CommonComponents.Hosting.IHostsManagementService, IPublishedService
    {
        /// <summary>
        /// Shared between callers, which add operations, and the worker thread, which reads the
        /// actual one.
        /// </summary>
        private HostsManagementOperationsOrder _operationOrder = new HostsManagementOperationsOrder();
        /// <summary>
        /// Assigned as the asking period before the dialog opens; the user's choice replaces it
        /// once the dialog closes.
        /// </summary>
        private TimeSpan _defaultAskingQuestionPeriod = TimeSpan.FromMinutes(2);

        /// <summary>
        /// Manual-reset, so several requests arriving before the worker wakes merge into one
        /// wake-up; the worker resets it and reads whatever the order then holds.
        /// </summary>
        private ManualResetEvent _threadKickEvent = new ManualResetEvent(false);
        private ManualResetEvent _stopEvent = new ManualResetEvent(false);
        private Thread _workerThread;
        private object _workerThread_lock = new object();

        /// <summary>
        /// Stays MaxValue until the first question. It matters only for an operation that has
        /// already been asked, because an operation not yet asked is shown straight away.
        /// </summary>
        private DateTime _nextQuestionTime = DateTime.MaxValue;
        private DateTime _nextActionTime = DateTime.MaxValue;

        /// <summary>
        /// Последняя операция, переданная на рассмотрение пользователю.
        /// </summary>
        private HostsManagementOperation _lastAskedOperation;

        private HostsManagementOperationsOrder HostsManagementOperationsOrder
        {
            get { return _operationOrder; }
        }

        /// <summary>
        /// Only sets the stop event; the worker returns at its next wake, and if a dialog is open
        /// it first waits for that dialog to close.
        /// </summary>
        internal void StopService()
        {
            _stopEvent.Set();
        }

        #region IHostsManagementService Members

        /// <summary>
        /// Both arguments must be non-empty. The request is logged as initialised before the worker
        /// is started or the operation is queued.
        /// </summary>
        public void ShutDown(string initiatorFriendlyName, string reason)
        {
            if (String.IsNullOrEmpty(initiatorFriendlyName))
                throw new ArgumentNullException("Должен быть указан инициатор операции остановки хоста initiatorFriendlyName");
            if (String.IsNullOrEmpty(reason))
            {
                throw new ArgumentNullException("Должна быть указана причина остановки хоста reason");
            }

            HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ShutDownLogging.CreateOperationInitializedContext(initiatorFriendlyName, reason));

            // The unlocked check skips the lock once the worker exists; the check under the lock
            // keeps two racing callers from each starting a thread.
            if (_workerThread == null)
            {
                lock (_workerThread_lock)
                {
                    if (_workerThread == null)
                    {
                        _workerThread = new Thread(WorkerThreadProc);
                        _workerThread.Start();
                    }
                }
            }

            // The operation is added before the kick is set, so the woken worker finds it when it
            // reads the order. In the reverse order the worker could read the order before the
            // addition and then wait for the next kick.
            this.HostsManagementOperationsOrder.Add(HostsManagementOperationsOrder.CreateShutDownOperation(initiatorFriendlyName, reason));

            _threadKickEvent.Set();

            return;
        }

        /// <summary>
        /// Follows the same flow as ShutDown with a reload operation: argument checks,
        /// initialisation log, lazy worker start, queueing and kick.
        /// </summary>
        public void ReloadAllLogicalHosts(string initiatorFriendlyName, string reason)
        {
            if (String.IsNullOrEmpty(initiatorFriendlyName))
                throw new ArgumentNullException("Должен быть указан инициатор операции перезагрузки initiatorFriendlyName");
            if (String.IsNullOrEmpty(reason))
            {
                throw new ArgumentNullException("Должна быть указана причина перезагрузки всех логических хостов reason");
            }

            HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ReloadAllLogicalHostsLogging.CreateOperationInitializedContext(initiatorFriendlyName, reason));

            if (_workerThread == null)
            {
                lock (_workerThread_lock)
                {
                    if (_workerThread == null)
                    {
                        _workerThread = new Thread(WorkerThreadProc);
                        _workerThread.Start();
                    }
                }
            }

            this.HostsManagementOperationsOrder.Add(HostsManagementOperationsOrder.CreateReloadOperation(initiatorFriendlyName, reason));

            _threadKickEvent.Set();

            return;
        }

        #endregion IHostsManagementService Members


        #region Worker thread routine

        // Algorithm steps
        // 0. Handle the possible events
        // 1. Is there yet more or equal one operation (of any type) in queue? 
        // 2. Is the queue changed?
        // 3. Is last operation equals to top queue operation?
        // 4.1 If NOT, show UI message with question about operation type, used period for delaying and so on.
        // 4.2 If operation is yet the same, show UI message with question again  
        //     when next time is gone.
        void WorkerThreadProc()
        {
            // The stop event comes first because WaitAny returns the lowest signalled index, so a
            // stop wins over a pending kick.
            WaitHandle[] eventsToWait = new WaitHandle[] { _stopEvent, _threadKickEvent };
            // Kept across iterations and refreshed only after a kick, so on a five-second timeout
            // the worker rechecks the operation it already holds.
            HostsManagementOperation curOperation = null;
            TimeSpan period = TimeSpan.Zero;

            while (true)
            {
            	// Очередной шаг алгоритма:
            	//         0. Обработать получнные извне сигналы
            	//         1. Проверить сколько операций в очереди
            	//         2. Обращать внимание на состояние очереди
            	//         3. Проверить не является ли последняя операция - наивысшей в очереди
            	
            	
                int res = WaitHandle.WaitAny(eventsToWait, 5000);

                // A result of 0 means the stop event and 1 the kick; a timeout returns
                // WaitHandle.WaitTimeout and falls through with the current operation unchanged.
                if (res == 0)
                    return;
                if (res == 1)
                {
                    // The event is reset before the order is read, so a kick set during the read
                    // triggers another pass instead of being lost.
                    _threadKickEvent.Reset();
                    this.HostsManagementOperationsOrder.TryGetActualOperation(out curOperation);
                }

                DateTime now = DateTime.Now;

                // ------ if there are NO operations in order OR AsKing time has not come yet...
                if (curOperation == null || _lastAskedOperation == curOperation)
                {
                    // With no actual operation, the worker keeps waiting.
                    if (curOperation == null)
                        continue;

                    if (_lastAskedOperation != curOperation)
                        continue;

                    // An operation that was already asked is asked again only after the chosen
                    // period has passed. For example, a 5-minute choice at 10:00 sets the next
                    // question for 10:05, and the first wake after that, at most about five
                    // seconds later, asks again. An operation different from the last one asked
                    // skips these checks and is asked at once.
                    if (_nextQuestionTime >= now)
                        continue;
                }

                // Ask blocks this thread until the dialog closes, so stop and kick signals are
                // seen only afterwards.
                Ask(curOperation, out period);
                // The period is measured from when the dialog closes, not from when it opened.
                _nextQuestionTime = DateTime.Now + period;
                _lastAskedOperation = curOperation;

            }
        }

        #endregion Worker thread routine

        #region Asking Routine
        /// <summary>
        /// Rejects a null operation, an empty initiator or reason, and the None type.
        /// </summary>
        private void CheckOperationArgument(HostsManagementOperation operation)
        {
            if (null == operation)
            {
                throw new ArgumentNullException("Операция не указана: operation");
            }
            if (String.IsNullOrEmpty(operation.InitiatorFriendlyName))
            {
                throw new ArgumentException("Должен быть указан инициатор операции: operation.InitiatorFriendlyName");
            }
            if (String.IsNullOrEmpty(operation.Reason))
            {
                throw new ArgumentException("Должна быть указана причина операции: operation.Reason");
            }
            if (operation.Type == HostsManagementOperationTypes.None)
            {
                throw new ArgumentException("Не опреден тип операции: operation.Type");
            }
        }

        /// <summary>
        /// Builds the question text for the operation type, logs that the user was noticed, shows
        /// the modal dialog and returns the user's chosen waiting period in minutes.
        /// </summary>
        private void Ask(HostsManagementOperation operation, out TimeSpan nextAskingTime)
        {
            // The dialog is owned by the process's main window when that handle belongs to a
            // control created on this thread; otherwise the owner is null.
            IntPtr mainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
            Control currentWindow = Control.FromHandle(mainWindowHandle);

            nextAskingTime = _defaultAskingQuestionPeriod;
            string messageText = String.Empty;
            string information = String.Empty;

            // A type other than reload or shutdown leaves both texts empty, and LogUserNoticed
            // then throws before any dialog is shown.
            if (operation.Type == HostsManagementOperationTypes.ReloadAllLogicalHosts)
            {
                messageText = UserQuestionCreator.GetReloadAllHostsMessage();
                information = UserQuestionCreator.GetReloadInfo(operation.InitiatorFriendlyName, operation.Reason);
            }
            else if (operation.Type == HostsManagementOperationTypes.ShutDown)
            {
                messageText = UserQuestionCreator.GetShutDownMessage();
                information = UserQuestionCreator.GetShutDownInfo(operation.InitiatorFriendlyName, operation.Reason);
            }

            this.LogUserNoticed(operation.Type, operation.InitiatorFriendlyName, operation.Reason);

            // The last argument is true only for a shutdown operation.
            using (ExtendedMessageBox messageBox = new ExtendedMessageBox(
                    UserQuestionCreator.MessageBoxTitle,
                    messageText,
                    information,
                    operation.Type == HostsManagementOperationTypes.ShutDown))
            {
                messageBox.ShowDialog(currentWindow != null && !currentWindow.InvokeRequired ? currentWindow : null);
                // WaitingPeriod is read as minutes; a choice of 0 makes the operation eligible
                // again at the worker's next wake.
                nextAskingTime = TimeSpan.FromMinutes(messageBox.WaitingPeriod);

                // The delay is logged after the dialog closes, with the period the user chose.
                this.LogDelayOperation(operation.Type, operation.InitiatorFriendlyName, operation.Reason, nextAskingTime);
            }
        }

        /// <summary>
        /// Logs a user delay for a shutdown or reload, passing the Minutes component of the period
        /// as text; any other type throws.
        /// </summary>
        private void LogDelayOperation(HostsManagementOperationTypes operationType, string initiatorFriendlyName, string reason, TimeSpan delayPeriod)
        {
            switch (operationType)
            {
                case HostsManagementOperationTypes.ShutDown:
                    HostManagementLoggingHelper.LogEvent(
                         HostManagementLoggingHelper.ShutDownLogging.CreateUserDelayedOperationContext(initiatorFriendlyName, reason, delayPeriod.Minutes.ToString(CultureInfo.CurrentCulture)));
                    break;
                case HostsManagementOperationTypes.ReloadAllLogicalHosts:
                    HostManagementLoggingHelper.LogEvent(
                        HostManagementLoggingHelper.ReloadAllLogicalHostsLogging.CreateUserDelayedOperationContext(initiatorFriendlyName, reason, delayPeriod.Minutes.ToString(CultureInfo.CurrentCulture)));
                    break;
                default:
                    throw new InvalidOperationException("Неизвестное действие {0}");
            }
        }

        /// <summary>
        /// Logs the start of a shutdown or reload; any other type throws.
        /// </summary>
        private void LogDoOperation(HostsManagementOperationTypes operationType, string initiatorFriendlyName, string reason)
        {
            switch (operationType)
            {
                case HostsManagementOperationTypes.ShutDown:
                    HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ShutDownLogging.CreateOperationBeginContext(initiatorFriendlyName, reason));
                    break;
                case HostsManagementOperationTypes.ReloadAllLogicalHosts:
                    HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ReloadAllLogicalHostsLogging.CreateOperationBeginContext(initiatorFriendlyName, reason));
                    break;
                default:
                    throw new InvalidOperationException("Неизвестное действие {0}");
            }
        }

        /// <summary>
        /// Logs that the user was shown a shutdown or reload notice; any other type throws.
        /// </summary>
        private void LogUserNoticed(HostsManagementOperationTypes operationType, string initiatorFriendlyName, string reason)
        {
            switch (operationType)
            {
                case HostsManagementOperationTypes.ShutDown:
                    HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ShutDownLogging.CreateUserWasNoticedContext(initiatorFriendlyName, reason));
                    break;
                case HostsManagementOperationTypes.ReloadAllLogicalHosts:
                    HostManagementLoggingHelper.LogEvent(HostManagementLoggingHelper.ReloadAllLogicalHostsLogging.CreateUserWasNoticedContext(initiatorFriendlyName, reason));
                    break;
                default:
                    throw new InvalidOperationException("Неизвестное действие {0}");
            }
        }

        #endregion Asking Routine


        /// <summary>
        /// Russian texts for the question dialog, with line breaks taken from Environment.NewLine.
        /// </summary>
        internal static class UserQuestionCreator
        {
            internal static string MessageBoxTitle
            {
                get { return "Внимание!!!"; }
            }

            internal static string GetReloadAllHostsMessage()
            {
                return string.Format("Возникла исключительная ситуация в приложении АИС Налог 3.{0}"
                     + "Необходимо выполнить перезагрузку приложения.", Environment.NewLine);
            }

            internal static string GetReloadInfo(string initiatorFriendlyName, string reason)
            {
                // Placeholder {0} is the line break, {1} the initiator and {2} the reason, so the
                // reason prints first. With initiator "Admin" and reason "Failure", the text is
                // the reason line, an empty line, the initiator line, an empty line, then the
                // closing instruction.
                return string.Format("Причина: {2}{0}{0}Инициатор: {1}{0}{0}"
                                      + "Перезапустите приложение и продолжите работу в обычном режиме.",
                                      Environment.NewLine, initiatorFriendlyName, reason);
            }

            internal static string GetShutDownMessage()
            {
                return string.Format("Возникла исключительная ситуация в приложении АИС Налог 3.{0}"
                     + "Необходимо выйти из приложения.", Environment.NewLine);
            }

            internal static string GetShutDownInfo(string initiatorFriendlyName, string reason)
            {
                // Uses the same layout as the reload info but ends with the shutdown instruction.
                return string.Format("Причина: {2}{0}{0}Инициатор: {1}{0}{0}"
                     + "Завершите работу приложения и обратитесь к системному администратору.", Environment.NewLine, initiatorFriendlyName, reason);
            }

            /// <summary>
            /// The only placeholder, {0}, puts a line break before the final sentence.
            /// </summary>
            internal static string GetShutDownFinalMessage()
            {
                return string.Format("Работа приложения должна быть завершена. "
                          + "Нажмите \"ОK\" для завершения работы приложения.{0}"
                          + "Для восстановления работоспособности приложения обратитесь к системному администратору.", Environment.NewLine);
            }
        }

    }


}
