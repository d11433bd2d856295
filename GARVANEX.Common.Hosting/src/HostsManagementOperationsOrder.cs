/*
 * Holds an in-memory queue of pending host management operations, either shutting down the
 * physical host or reloading all logical hosts, behind one shared lock. Callers add operations,
 * read them with different selection rules and remove them once handled. Shutdown always outranks
 * reload when an operation is chosen by type: TryGetFirstOperation returns the oldest one of the
 * winning type, and TryGetActualOperation returns the newest. Adding an operation and
 * bulk-removing reloads both write a detailed log entry through CreateOperationInfoMessage. The
 * static factories check initiator and reason before building an operation, but they do not
 * enqueue it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonComponents.Instrumentation;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Менеджер очередности запуск операций
    /// </summary>
    class HostsManagementOperationsOrder
    {

        /// <summary>
        /// Список запущеных операций
        /// </summary>
        private List<HostsManagementOperation> _operationsOrder;
        /// <summary>
        /// Объект для синхронизации 
        /// </summary>
        private object _operationsOrder_lock = new object();

        /// <summary>
        /// Список операций
        /// </summary>
        private List<HostsManagementOperation> OperationsOrder
        {
            // Creates the list lazily with a double check, so only one list is ever created, even
            // when threads race. Callers reach this getter while already holding
            // _operationsOrder_lock, which is fine because a C# lock can be re-entered by the
            // thread that holds it.
            get
            {
                if (_operationsOrder == null)
                {
                    lock (_operationsOrder_lock)
                    {
                        if(_operationsOrder == null)
                        {
                            _operationsOrder = new List<HostsManagementOperation>();
                        }                        
                    }                    
                }

                return _operationsOrder;
            }
        }

        /// <summary>
        /// Добавление операции в очередь
        /// </summary>
        /// <param name="operation">Операция</param>
        /// <exception cref="ArgumentNullException">operation = null</exception>
        internal void Add(HostsManagementOperation operation)
        {
            // Argument checks run before the lock is taken, so a bad call never touches the shared
            // list.
            if (operation == null)
            {
                throw new ArgumentNullException("Операция должна быть задана: operation");
            }

            // List<T> is not synchronized, so every read and write of the list goes through this
            // same lock object.
            lock (_operationsOrder_lock)
            {
                OperationsOrder.Add(operation);
            }

            // Logging happens after the lock is released, so a slow log writer does not block
            // other threads that use the queue.
            LogEvent("Добавление операций в очередь операций сервиса управления хостом.", string.Format("В очередь операций сервиса управления хостом добавлена новая операция. Подробности: {0} ", CreateOperationInfoMessage(operation)), "GARVANEX.Common.Hosting.GARVANEX.Common.Hosting.GARVANEX.Common.Hosting");
        }

        /// <summary>
        /// Количество необработанных операций
        /// </summary>
        internal int OperationsCount
        {
            get
            {
                int operationsCount = 0;
                // The count is read under the lock, but it may already be out of date by the time
                // the caller uses it.
                lock (_operationsOrder_lock)
                {
                    operationsCount = OperationsOrder.Count;
                }
                return operationsCount;
            }
        }

        /// <summary>
        /// Первая операция
        /// </summary>
        /// <returns>первый необработанная операция</returns>
        internal HostsManagementOperation GetFirstOperation()
        {
            lock (_operationsOrder_lock)
            {
                if (OperationsOrder.Count > 0)
                {
                    // Returns the oldest entry whatever its type and leaves it in the queue; the
                    // caller must call Remove once the operation is handled.
                    return OperationsOrder[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Получение первой операции
        /// </summary>
        /// <param name="operation">Первая операция</param>
        /// <returns>true - операция получена false - необработанные операций нет</returns>
        internal bool TryGetFirstOperation(out HostsManagementOperation operation)
        {
            operation = null;
            lock (_operationsOrder_lock)
            {
                if (OperationsOrder.Count == 0)
                {
                    return false;
                }

                // Type priority comes before position. For the queue [Reload A, Shutdown B, Reload
                // C], this returns B even though A was queued first.
                operation = OperationsOrder.FirstOrDefault(op => op.Type == HostsManagementOperationTypes.ShutDown);
                if (operation != null)
                {
                    return true;
                }

                operation = OperationsOrder.FirstOrDefault(op => op.Type == HostsManagementOperationTypes.ReloadAllLogicalHosts);
                if (operation != null)
                {
                    return true;
                }
            }
            // Reached only when the queue is not empty but no entry is a shutdown or a reload.
            return false;
        }

        /// <summary>
        /// Получение актуальной операции
        /// </summary>
        /// <param name="operation">Первая операция</param>
        /// <returns>true - операция получена false - необработанные операций нет</returns>
        internal bool TryGetActualOperation(out HostsManagementOperation operation)
        {
            operation = null;
            lock (_operationsOrder_lock)
            {
                if (OperationsOrder.Count == 0)
                {
                    return false;
                }

                // FindLast picks the most recently queued operation of the winning type. For
                // [Shutdown X, Reload Y, Shutdown Z] it returns Z; for [Reload Y, Reload W] it
                // returns W.
                operation = OperationsOrder.FindLast(op => op.Type == HostsManagementOperationTypes.ShutDown);
                if (operation != null)
                {
                    return true;
                }

                operation = OperationsOrder.FindLast(op => op.Type == HostsManagementOperationTypes.ReloadAllLogicalHosts);
                if (operation != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Первая операция выключения физического хоста
        /// </summary>
        /// <returns>первая необработанная операция выключения физического хоста </returns>
        internal HostsManagementOperation GetFirstShutDownOperation()
        {
            int operationIndex;
            lock (_operationsOrder_lock)
            {
                if (OperationsOrder.Count == 0)
                {
                    return null;
                }

                // Linear scan from the front, so it returns the earliest queued shutdown, or null
                // if there is none.
                for (operationIndex = 0; operationIndex != OperationsOrder.Count; operationIndex++)
                {
                    if (OperationsOrder[operationIndex].Type == HostsManagementOperationTypes.ShutDown)
                    {
                        return OperationsOrder[operationIndex];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Удаление операции из очереди
        /// </summary>
        /// <param name="operation">Операция</param>
        /// <exception cref="ArgumentNullException">Операция <paramref name="operation"/> должна быть задана</exception>
        internal void Remove(HostsManagementOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("Операция должна быть задана: operation");
            }
            
            lock (_operationsOrder_lock)
            {
                // List<T>.Remove deletes only the first element that compares equal, so if the
                // same operation was added twice, one copy stays queued.
                if (OperationsOrder.Contains(operation))
                {
                    OperationsOrder.Remove(operation);
                }
            }
        }

        /// <summary>
        /// Удаление операций перезагрузки из очереди
        /// </summary>
        internal void RemoveAllReloadOperations()
        {
            // Collects the details of each removed operation so they can be logged in one entry
            // after the lock is released.
            StringBuilder removedOperations = new StringBuilder();
            lock (_operationsOrder_lock)
            {
                // An empty queue returns here without writing any log entry. A queue that has
                // entries but no matching reloads still logs, with an empty list of details.
                if (OperationsOrder == null || OperationsOrder.Count == 0 )
                {
                    return;
                }
                // The loop walks from the end, so elements shifted by a removal have already been
                // checked and none are skipped.
                for (int operationIndex = OperationsOrder.Count - 1; operationIndex >= 0; operationIndex--)
                {
                    // Only reload operations registered before the current local time are dropped,
                    // and shutdown operations are always kept. A reload registered a moment ago
                    // passes the check and is removed.
                    if (OperationsOrder[operationIndex].Type == HostsManagementOperationTypes.ReloadAllLogicalHosts &&
                        OperationsOrder[operationIndex].RegisrtrationDateTime < DateTime.Now)
                    {                        
                        removedOperations.Append(CreateOperationInfoMessage(OperationsOrder[operationIndex]));
                        OperationsOrder.Remove(OperationsOrder[operationIndex]);
                    }
                }
            }

            LogEvent("Удаление операций из очереди операций сервиса управления хостом.", string.Format("Из очереди операций сервиса управления хостом удалены следующие операции: {0}{1}", Environment.NewLine, removedOperations.ToString()), "GARVANEX.Common.Hosting.HostManagementOperationsOrder.RemoveAllReloadOperations");
        }

        /// <summary>
        /// Создание операции выключения
        /// хоста
        /// </summary>
        /// <param name="initiatorFriendlyName">Инициатор выключения</param>
        /// <param name="reason">Причина выключения</param>
        /// <returns>Выключения хоста</returns>
        /// <exception cref="ArgumentNullException">initiatorFriendlyName = empty или = null</exception>
        /// <exception cref="ArgumentNullException">reason = empty или = null</exception>
        internal static HostsManagementOperation CreateShutDownOperation(string initiatorFriendlyName, string reason)
        {
            // The operation is built but not queued; the caller passes it to Add. Empty strings
            // are rejected the same way as null.
            if (string.IsNullOrEmpty(initiatorFriendlyName))
            {
                throw new ArgumentNullException("Должен быть указан инициатор операции остановки хоста initiatorFriendlyName");
            }
            
            if (string.IsNullOrEmpty(reason))
            {
                throw new ArgumentNullException("Должна быть указана причина остановки хоста reason");
            }

            return new HostsManagementOperation(HostsManagementOperationTypes.ShutDown, initiatorFriendlyName, reason);

        }

        /// <summary>
        /// Создание операции перезагрузки
        /// хостов
        /// </summary>
        /// <param name="initiatorFriendlyName">Инициатор перезагрузки</param>
        /// <param name="reason">Причина перезагрузки</param>
        /// <returns>Перезагрузка хостов</returns>
        /// <exception cref="ArgumentNullException">initiatorFriendlyName = empty или = null</exception>
        /// <exception cref="ArgumentNullException">reason = empty или = null</exception>
        internal static HostsManagementOperation CreateReloadOperation(string initiatorFriendlyName, string reason)
        {
            // The checks match CreateShutDownOperation; only the operation type differs.
            if (string.IsNullOrEmpty(initiatorFriendlyName))
            {
                throw new ArgumentNullException("Должен быть указан инициатор операции остановки хоста initiatorFriendlyName");
            }

            if (string.IsNullOrEmpty(reason))
            {
                throw new ArgumentNullException("Должна быть указана причина остановки хоста reason");
            }

            return new HostsManagementOperation(HostsManagementOperationTypes.ReloadAllLogicalHosts, initiatorFriendlyName, reason);

        }

        /// <summary>
        /// Создание сообщения с информацией об операции
        /// </summary>
        /// <param name="operation">Операция</param>
        /// <returns>Сообщение с информацией об операции</returns>
        private string CreateOperationInfoMessage(HostsManagementOperation operation)
        {
            StringBuilder message = new StringBuilder();
            // Maps the two known types to readable names; any other type value is shown as "<не
            // определено>".
            message.AppendFormat("Тип операции: {0}{1}", operation.Type == HostsManagementOperationTypes.ReloadAllLogicalHosts
                ? "Перезагрузка всех логических хостов" : operation.Type == HostsManagementOperationTypes.ShutDown
                ? "Выключение физического хоста" : "<не определено>", Environment.NewLine);
            message.AppendFormat("Инициатор: {0}{1}", operation.InitiatorFriendlyName, Environment.NewLine);
            message.AppendFormat("Причина: {0}{1}", operation.Reason, Environment.NewLine);
            // The registration time is formatted with the current culture's default DateTime
            // format.
            message.AppendFormat("Время создания операции: {0}{1}", operation.RegisrtrationDateTime, Environment.NewLine);
            return message.ToString();
        }

        /// <summary>
        /// Записать событие в журнал
        /// </summary>
        /// <param name="title">Заголовок события</param>
        /// <param name="message">Сообщение для записи</param>
        /// <param name="methodName">Имя метода</param>
        private void LogEvent(string title, string message, string methodName)
        {
            // The entry is built and written only when the logger is enabled at the High level.
            // The caller has already formatted the message text before this check.
            if (Logger.ShouldLog(InstrumentationLevel.High))
            {
                Logger.Write(new LogEntry((short)1, title, message) { Level = InstrumentationLevel.High, MethodName = methodName });
            }
        }
    }
}
