/*
 * Times one data-access operation and writes start, error and end log entries to a shared logger
 * service, each tagged with the scope's Guid as context. The static constructor resolves the
 * logger from the host, and SetInstrumentation can replace it later; every instance reads that one
 * shared logger. An instance writes its start entry when constructed, an error entry on each
 * assignment to ScopeException, and its end entry on the first Dispose, so it wraps an operation
 * in a using block. Two stopwatches run: sw for total time, and operationSw, which is paused while
 * start and error entries are written. Every write runs with the ambient transaction suppressed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Transactions;
using CommonComponents.GenericHost;
using CommonComponents.Instrumentation;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Инструментирование операций.
    /// </summary>
    internal class MonitoringScope : IDisposable
    {
        #region Static members

        /// <summary>
        /// Для синхронизации.
        /// </summary>
        static object locker = new object();
        /// <summary>
        /// Логгер сервис.
        /// </summary>
        static ILoggerService loggerService;

        /// <summary>
        /// Признак того, что инструментирование установлено.
        /// </summary>
        static bool isInstrumentationSet = false;

        /// <summary>
        /// Конструктор класса, выполняется перед любым обращением к классу, в том числе статическому.
        /// </summary>
        static MonitoringScope()
        {
            // Runs once, before the type is first used, so every instance finds a logger already
            // set. If SetInstrumentation throws here, the runtime wraps the exception in a
            // TypeInitializationException and the type cannot be used.
            InitializeInstrumentation();
        }

        /// <summary>
        /// Инициализация инструментирования.
        /// </summary>
        private static void InitializeInstrumentation()
        {
            // The logger comes from the host's service registry; SetInstrumentation rejects a null
            // result.
            SetInstrumentation(Host.Services.Resolve<ILoggerService>());
        }

        /// <summary>
        /// Установка инструментирования.
        /// </summary>
        /// <param name="loggerService">Логгер сервис.</param>
        public static void SetInstrumentation(ILoggerService loggerService)
        {
            // Null is rejected before any state changes, so a failed call keeps the previous
            // logger and flag as they were.
            if (loggerService == null)
            {
                throw new ArgumentNullException("loggerService");
            }

            // The flag is cleared before the swap and set again after it, so IsInstrumentationSet
            // reads false while a replacement is in progress.
            isInstrumentationSet = false;

            // The lock keeps concurrent replacements of the shared logger from interleaving.
            lock (locker)
            {
                MonitoringScope.loggerService = loggerService;
            }

            isInstrumentationSet = true;
        }

        /// <summary>
        /// Получение признака, что инструментирование установлено.
        /// </summary>
        public static bool IsInstrumentationSet 
        {
            // Because the static constructor calls SetInstrumentation, this reads true once the
            // type has initialized.
            get { return isInstrumentationSet; }
        }

        #endregion Static members

        #region Instance members

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="title">Заголовок операции.</param>
        public MonitoringScope(string title)
            : this(null, title)
        {
        }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="template">Шаблон записи журнала.</param>
        /// <param name="title">Заголовок операции.</param>
        public MonitoringScope(LogEntryTemplate template, string title)
            : this(template, title, null)
        {
        }

        /// <summary>
        /// Конструктор класса с одним входным значением.
        /// </summary>
        public MonitoringScope(LogEntryTemplate template, string title, string key, string value)
            : this(template, title, new Dictionary<string, string> { { key, value } })
        {
        }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="title">Заголовок операции.</param>
        /// <param name="inputData">Входные данные.</param>
        public MonitoringScope(string title, Dictionary<string, string> inputData)
            : this(null, title, inputData)
        {
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        private Guid scopeId = Guid.NewGuid();

        /// <summary>
        /// Упорядоченный идентификатор. Может использоваться как идентификатор сообщений.
        /// </summary>
        private long orderedId;

        /// <summary>
        /// Заголовок операции.
        /// </summary>
        private string title;

        /// <summary>
        /// Входные данные.
        /// </summary>
        private Dictionary<string, string> inputData;

        /// <summary>
        /// Выходные данные.
        /// </summary>
        private Dictionary<string, string> outputData = new Dictionary<string, string>();

        /// <summary>
        /// Ошибка операции.
        /// </summary>
        private Exception scopeException;

        /// <summary>
        /// Полное время операции.
        /// </summary>
        private Stopwatch sw = new Stopwatch();

        /// <summary>
        /// Время операции.
        /// </summary>
        private Stopwatch operationSw = new Stopwatch();

        /// <summary>
        /// Признак вызова "высвобождения" для класса.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Шаблон записи.
        /// </summary>
        private LogEntryTemplate template;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="template">Шаблон записи.</param>
        /// <param name="title">Заголовок операции.</param>
        /// <param name="inputData">Входные данные.</param>
        public MonitoringScope(LogEntryTemplate template, string title, Dictionary<string, string> inputData)
        {
            // Both stopwatches start before the start entry is written. GenerateStartMessage
            // pauses only operationSw, so sw includes logging time and operationSw does not.
            isDisposed = false;

            this.sw.Start();
            this.operationSw.Start();
            this.title = title;

            // A null input dictionary becomes an empty one, so log entries and InputData never get
            // null. A dictionary passed in is kept by reference, not copied, and Dispose clears
            // it.
            this.inputData = inputData == null ? new Dictionary<string, string>() : inputData;

            // A null template selects the two-entry path: a Minimal-level info entry plus a
            // Normal-level details entry. A non-null template writes one entry from that template
            // at both start and end.
            this.template = template;

            // Called last, because the start entries read title, inputData and template.
            GenerateStartMessage();
        }

        /// <summary>
        /// Заголовок операции,
        /// </summary>
        public string Title { get { return title; } }

        /// <summary>
        /// Входные данные.
        /// </summary>
        public Dictionary<string, string> InputData { get { return inputData; } }

        /// <summary>
        /// Выходные данные.
        /// </summary>
        public Dictionary<string, string> OutputData { get { return outputData; } }

        /// <summary>
        /// "Записывает" ошибку операции.
        /// </summary>
        public Exception ScopeException
        {
            // Every assignment writes an error entry at once, including an assignment of null.
            // Assigning twice writes two entries and increments the errors counter twice.
            set
            {
                scopeException = value;
                GenerateExceptionMessage();
            }
        }

        /// <summary>
        /// Генерирует сообщение старта операции.
        /// </summary>
        private void GenerateStartMessage()
        {
            //Остановим время операции "на время логирования".
            operationSw.Stop();

            // Suppress keeps log writes out of the caller's ambient transaction, so log records
            // are not rolled back with it.
            using(new TransactionScope(TransactionScopeOption.Suppress))
            {
                // On this path the details entry is tried only if the info entry passed ShouldLog,
                // so a Normal-level details entry never appears without its Minimal header. If the
                // header is filtered out, orderedId stays 0.
                if(template == null)
                {
                    //Сообщение самого высокого уровня. 
                    LogEntry infoMessage = new LogEntry(DalLoggingEvents.DalServiceInfoMessage);
                    infoMessage.TimeStamp = DateTime.Now;
                    infoMessage.Title = Title;
                    infoMessage.Message = Title;
                    infoMessage.Context = scopeId.ToString();
                    if(loggerService.ShouldLog(infoMessage))
                    {
                        loggerService.Write(infoMessage);

                        //Упорядоченный идентификатор сообщения.
                        orderedId = infoMessage.OrderedID;

                        // BeginID links the details entry to the info entry just written.
                        LogEntry detailsMessage = new LogEntry(DalLoggingEvents.DalServiceMessage, inputData);
                        detailsMessage.TimeStamp = DateTime.Now;
                        detailsMessage.Title = Title;
                        detailsMessage.Message = Title;
                        detailsMessage.Context = scopeId.ToString();
                        detailsMessage.BeginID = orderedId;
                        if(loggerService.ShouldLog(detailsMessage))
                        {
                            loggerService.Write(detailsMessage);
                        }
                    }
                }
                else
                {
                    // Unlike the template-less path, orderedId is taken from this entry whether or
                    // not ShouldLog let it be written.
                    LogEntry detailsMessage = new LogEntry(template, inputData);
                    detailsMessage.TimeStamp = DateTime.Now;
                    detailsMessage.Title = Title;
                    detailsMessage.Message = Title;
                    detailsMessage.Context = scopeId.ToString();
                    if(loggerService.ShouldLog(detailsMessage))
                    {
                        loggerService.Write(detailsMessage);
                    }
                    //Упорядоченный идентификатор сообщения.
                    orderedId = detailsMessage.OrderedID;
                }
            }

            //Возобновим время операции.
            operationSw.Start();
        }

        /// <summary>
        /// Генерирует ошибку операции.
        /// </summary>
        private void GenerateExceptionMessage()
        {
            //Остановим время операции "на время логирования".
            operationSw.Stop();

            using (new TransactionScope(TransactionScopeOption.Suppress))
            {
                // The error entry carries outputData, not inputData. Whatever the caller put into
                // OutputData before the failure is logged with it.
                LogEntry errorMessage = new LogEntry(DalLoggingEvents.DalServiceErrorMessage, outputData);

                //Сообщение самого высокого уровня.
                errorMessage.TimeStamp = DateTime.Now;
                errorMessage.Title = Title;
                // The message holds the scope id, then the exception text and its stack trace. If
                // no exception is set, it holds "ERROR" and "(none)" instead.
                errorMessage.Message = string.Format("ScopeId = {0}\r\nError = {2}\r\nStackTrace:\r\n{3}", scopeId, title,
                    scopeException == null ? "ERROR" : scopeException.ToString(),
                    scopeException == null ? "(none)" : scopeException.StackTrace);
                errorMessage.Context = scopeId.ToString();
                //Связывание со стартовым сообщением.
                errorMessage.BeginID = orderedId;

                // ExceptionInfo is filled only when there is a real exception to format.
                if (scopeException != null)
                {
                    errorMessage.ExceptionInfo = loggerService.Format(scopeException, null, true);
                }

                // The errors counter below is incremented even when ShouldLog rejects the entry,
                // so the count does not depend on the configured logging level.
                if (loggerService.ShouldLog(errorMessage))
                {
                    loggerService.Write(errorMessage);
                }

                //Счетчик ошибок.
                DalPerformanceCounters.ErrorsCounter.Increment();
            }

            //Возобновим время операции.
            operationSw.Start();
        }

        /// <summary>
        /// Генерирует сообщение об окончании операции.
        /// </summary>
        private void GenerateEndMessage()
        {
            // Nothing is paused here, because Dispose stops both stopwatches before calling this
            // method.
            using (new TransactionScope(TransactionScopeOption.Suppress))
            {
                if(template == null)
                {
                    //Сообщение самого высокого уровня.
                    LogEntry infoMessage = new LogEntry(DalLoggingEvents.DalServiceInfoMessage);
                    infoMessage.TimeStamp = DateTime.Now;
                    infoMessage.Title = Title;
                    // Both values are read from stopped stopwatches and shown as total, then
                    // operation time in parentheses. For example, 120 ms in total with 15 ms spent
                    // writing start entries gives 120ms (105ms). ElapsedTime below carries the
                    // operation time.
                    infoMessage.Message = string.Format("Выполнение завершено. Время выполнения {1}ms ({2}ms)", title, sw.ElapsedMilliseconds, operationSw.ElapsedMilliseconds);
                    infoMessage.Context = scopeId.ToString();
                    // BeginID and ElapsedFromID both point at the start entry's ordered id, which
                    // pairs the end entry with its start.
                    infoMessage.BeginID = orderedId;
                    infoMessage.ElapsedFromID = orderedId;
                    infoMessage.ElapsedTime = operationSw.Elapsed;
                    // Same gating as at start: the Normal-level details entry is written only if
                    // the Minimal info entry passed ShouldLog.
                    if(loggerService.ShouldLog(infoMessage))
                    {
                        loggerService.Write(infoMessage);
                        LogEntry detailsMessage = new LogEntry(DalLoggingEvents.DalServiceMessage, outputData);
                        detailsMessage.TimeStamp = DateTime.Now;
                        detailsMessage.Title = Title;
                        detailsMessage.Message = string.Format("Выполнение завершено. Время выполнения {1}ms ({2}ms)", title, sw.ElapsedMilliseconds, operationSw.ElapsedMilliseconds);
                        detailsMessage.Context = scopeId.ToString();
                        detailsMessage.BeginID = orderedId;
                        detailsMessage.ElapsedFromID = orderedId;
                        detailsMessage.ElapsedTime = operationSw.Elapsed;
                        if (loggerService.ShouldLog(detailsMessage))
                        {
                            loggerService.Write(detailsMessage);
                        }
                    }
                }
                else
                {
                    // Uses the same template as the start entry but carries outputData, so results
                    // recorded during the operation appear at the end.
                    LogEntry detailsMessage = new LogEntry(template, outputData);
                    detailsMessage.TimeStamp = DateTime.Now;
                    detailsMessage.Title = Title;
                    detailsMessage.Message = string.Format("Выполнение завершено. Время выполнения {1}ms ({2}ms)", title, sw.ElapsedMilliseconds, operationSw.ElapsedMilliseconds);
                    detailsMessage.Context = scopeId.ToString();
                    detailsMessage.BeginID = orderedId;
                    detailsMessage.ElapsedFromID = orderedId;
                    detailsMessage.ElapsedTime = operationSw.Elapsed;

                    if (loggerService.ShouldLog(detailsMessage))
                    {
                        loggerService.Write(detailsMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Выполняет действия по "сбросу ресурсов" для класса.
        /// </summary>
        public void Dispose()
        {
            // Second and later calls return at once, so the end entry is written only once.
            if(isDisposed)
            {
                return;
            }

            // Both stopwatches stop before the end entry is built. Its reported times are
            // therefore fixed, and writing the end entry adds nothing to them.
            operationSw.Stop();
            sw.Stop();

            // Must run before the fields below are cleared, because the end entry reads title,
            // outputData and both stopwatches.
            GenerateEndMessage();

            // Clearing empties dictionaries the caller may still hold: the input dictionary passed
            // to the constructor and the one returned by OutputData. Read any needed values before
            // disposing.
            if(inputData != null) inputData.Clear();
            if(outputData != null) outputData.Clear();

            // After disposal Title, InputData and OutputData return null, so the scope must not be
            // used again. Assigning ScopeException would then dereference the null operationSw.
            inputData = null;
            outputData = null;
            scopeException = null;

            title = null;
            sw = null;
            operationSw = null;

            // Set last, so the end entry is written before the guard at the top takes effect.
            isDisposed = true;
        }

        #endregion Instance members
    }
}
