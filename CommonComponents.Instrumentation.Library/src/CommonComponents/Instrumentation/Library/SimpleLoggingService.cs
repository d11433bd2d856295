using System;
using System.Collections.Generic;
using System.Threading;

namespace CommonComponents.Instrumentation.Library
{
    /// <summary>
    /// Класс, реализующий интерфейс ILoggerService и позволяющий выполнять простейшее логирование
    /// сообщений через внешние обработчики, подключаемые в соответствии с параметрами, указанными в конфигурационном файле
    /// прикладника.
    /// </summary>
    public class SimpleLoggingService : MarshalByRefObject, ILoggerService
    {
        #region Варианты вызова конструктора

        private SimpleLoggingService(String sourceName) : this(sourceName, defaultLevel) { }

        public SimpleLoggingService(String sourceName, InstrumentationLevel level)
        {
            // sourceName must not be empty or whitespace only. It is stored untrimmed.
            if (String.IsNullOrEmpty(sourceName.Trim()))
                throw new ArgumentException("sourceName");

            _currentLevel = level;
            _sourceName = sourceName;
            // The level is fixed for the lifetime of the instance. Nothing shown changes
            // _currentLevel after construction.
            _writer = new Writer(_sourceName, _currentLevel);
        }
        #endregion

        #region Свойства и методы интерфейса ILoggerService
        /// <summary>
        /// Признак того, что подсистема инструментирования включена. Данная версия не поддерживает возможность отключения.
        /// </summary>
        public Boolean InstrumentationEnabled { get { return true; } }
        /// <summary>
        /// Опрашивает текущий уровень инструментирования.
        /// </summary>
        public InstrumentationLevel Level { get { return _currentLevel; } }
        /// <summary>
        /// Метод, с помощью которого можно проверить, следует ли логировать сообщения данного уровня, перед тем как сформировать
        /// соответствующую запись.
        /// </summary>
        /// <param name="logEntryLevel">Уровень записи.</param>
        /// <returns>Если возвращается true, следует продолжать формировать запись и вызвать метод Write. Если false, 
        /// сообщения данного уровня не следует логировать.</returns>
        public Boolean ShouldLog(InstrumentationLevel logEntryLevel)
        {
            // Enum values are compared numerically, and lower values are more important. With the
            // current level at 2, an entry at 3 is skipped and one at 1 is written.
            return logEntryLevel <= this.Level;
        }
        /// <summary>
        /// Метод, с помощью которого можно проверить, следует ли логировать запись logEntry, перед любыми дополнительными
        /// действиями по её модификации.
        /// </summary>
        /// <param name="logEntry">Запись для журнала.</param>
        /// <returns>Если возвращается true, следует продолжать обрабатывать запись logEntry, вызывая метод Write. Если false, запись logEntry 
        /// логировать не следует.</returns>
        public Boolean ShouldLog(LogEntry logEntry)
        {
            if (logEntry == null)
                throw new ArgumentNullException("logEntry");

            return logEntry.Level <= this.Level;
        }

        /// <summary>
        /// Выполняет логирование переданной записи.
        /// </summary>
        /// <param name="logEntry">Записываемое сообщение</param>
        public void Write(LogEntry logEntry)
        {
            Int64 orderedID;
            Write(logEntry, out orderedID);
        }

        /// <summary>
        /// Выполняет логирование записи с получением сквозного идентификатора, сгенерированного при сохранении записи журнала,
        /// в выходной параметр orderedId.
        /// </summary>
        /// <param name="logEntry">Записываемое сообщение</param>
        /// <param name="orderedID">Выходной параметр. Сквозной идентификатор, сгенерированный при сохранении
        /// записи журнала.</param>
        public void Write(LogEntry logEntry, out Int64 orderedID)
        {
            if (logEntry == null)
                throw new ArgumentNullException("logEntry");

            // An orderedID of 0 tells the caller the entry was not written: it was undefined,
            // filtered out by level, or failed before a number was taken.
            orderedID = 0;

            // Entries with an Undefined level are dropped silently rather than rejected.
            if (logEntry.Level == InstrumentationLevel.Undefined)
                return;

            if (!ShouldLog(logEntry))
                return;

            // The host name is filled in before validation, so the host name check in
            // CheckLogEntry only rejects entries when _sourceName itself is empty.
            if (String.IsNullOrEmpty(logEntry.HostName))
                logEntry.HostName = _sourceName;

            try
            {
                CheckLogEntry(logEntry);

                // The sequence number is taken only after CheckLogEntry passes, so a rejected
                // entry never consumes a number.
                orderedID = Sequence.GetNext();
                logEntry.OrderedID = orderedID;

                // DateTime.MinValue is the default of an unset timestamp. A timestamp set by the
                // caller is kept as it is.
                if (logEntry.TimeStamp == DateTime.MinValue)
                    logEntry.TimeStamp = DateTime.Now;

                _writer.Write(logEntry);
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (StackOverflowException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is recorded as a service error entry and then rethrown, so the
                // caller still sees the original exception.
                LoggingInternalError(ex, logEntry);
                throw;
            }
        }
        /// <summary>
        /// Формирует строку с именем и значением расширенного свойства журнала, готовую для записи в соответствующее поле.
        /// </summary>
        /// <param name="extendedPropertyName">Имя расширенного свойства журнала.</param>
        /// <param name="value">Значение расширенного свойства журнала.</param>
        /// <returns>Корректно форматированная строка, содержащая имя и значение расширенного свойства, готовая для передачи
        /// в метод Write.</returns>
        public KeyValuePair<String, String> Format(String extendedPropertyName, Object value)
        {
            return GARVANEX.Instrumentation.Shared.Formater.FormatExtendedProperty(extendedPropertyName, value);
        }
        /// <summary>
        /// Формирует форматированную версию LogExceptionInfo на основе переданного объекта исключения ex и его враппера wrappedEx.
        /// </summary>
        /// <param name="ex">Объект класса Exception, в котором произошла ошибка.</param>
        /// <param name="wrappedEx">Объект класса Exception, предыдущий в цепочке логического вызова данного метода. 
        /// В случае, когда на данном уровне не было выявлено wrappedException, необходимо указать значение null.</param>
        /// <param name="handled">Признак того, было ли данное исключение обработано.</param>
        /// <returns>Форматированная информация об исключении, сформированная для использования при логировании.</returns>
        public LogExceptionInfo Format(Exception ex, Exception wrappedEx, Boolean handled)
        {
            return GARVANEX.Instrumentation.Shared.Formater.FormatException(ex, wrappedEx, null, handled);
        }
        #endregion

        #region .NET Remoting lifetime service
        /// <summary>
        /// Перекрываем метод создания времени жизни объекта, чтобы сделать время жизни бесконечным. Необходимо для оптимизации
        /// работы с удалёнными вызовами.
        /// </summary>
        /// <returns>Объект времени жизни.</returns>
        public override Object InitializeLifetimeService()
        {
            // Setting InitialLeaseTime to TimeSpan.Zero gives the remoted object an infinite
            // lease, so it is never collected while clients hold proxies. The lease can only be
            // changed while it is still in the Initial state.
            System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)(base.InitializeLifetimeService());

            if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
                lease.InitialLeaseTime = TimeSpan.Zero;

            return lease;
        }
        #endregion


        #region Фабричный метод

        #region CreateFromArgs
        /// <summary>
        /// Фабричный метод. порождает ссылку на объект типа SimpleLoggingService, анализируя аргументы, переданные в метод
        /// программы. Уровень записи переопределяется только в том случае, если при вызове программы в каком-либо из
        /// аргументов указан префикс /InstrLevel: или -InstrLevel:. Например, CallStatus.exe /InstrLevel:2. По умолчанию,
        /// если префикс не указан, устанавливается уровень сообщений с ответственностью бизнес-логики прикладной системы.
        /// </summary>
        /// <param name="sourceName">Имя exe-модуля, породившего данный экземпляр.</param>
        /// <param name="args">Аргументы, переданные в метод Main хостовой программы.</param>
        /// <returns>Ссылка на созданный объект типа SimpleLoggingService.</returns>
        public static SimpleLoggingService CreateFromArgs(String sourceName, String[] args)
        {
            // With no arguments the default business-logic level is used.
            if (args == null || args.Length == 0)
                return new SimpleLoggingService(sourceName);


            String[] prefixes = new String[2] { 
                String.Format("/{0}:", argsLevelParametrName),
                String.Format("-{0}:", argsLevelParametrName)
            };

            InstrumentationLevel level = defaultLevel;

            // The first argument matching either prefix decides the level, and later ones are
            // ignored. The comparison ignores case, so "-instrlevel:2" also matches.
            foreach (String arg in args)
                foreach (String prefix in prefixes)
                    if (arg.Length >= prefix.Length && String.Compare(arg.Substring(0, prefix.Length), prefix, true) == 0)
                    {
                        // The text after the prefix must be an integer. "/InstrLevel:" or
                        // "/InstrLevel:x" makes Convert.ToInt32 throw FormatException.
                        level = GARVANEX.Instrumentation.Shared.Formater.ConvertIntToInstrumentationLevels(Convert.ToInt32(arg.Substring(prefix.Length)));
                        return new SimpleLoggingService(sourceName, level);
                    }

            return new SimpleLoggingService(sourceName);
        }
        #endregion

        #endregion

        #region Job methods

        private void LoggingInternalError(Exception ex, LogEntry logEntry)
        {
            String logEntryStr = String.Empty;

            if (logEntry != null)
                logEntryStr = String.Format("Произошла ошибка при попытке залогировать сообщение: {0}", GARVANEX.Instrumentation.Shared.Formater.LogEntryToTxt(logEntry));

            LogEntry le = new LogEntry(InstrumentationLoggingEvents.ServiceError);
            le.ExceptionInfo = Format(ex, null, true);
            le.Message = logEntryStr;

            try
            {
                // Writes straight to _writer instead of calling Write, so a failing error entry
                // cannot recurse. Its own failure is swallowed so the original exception reaches
                // the caller.
                _writer.Write(le);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Выполняет проверку записи logEntry на достаточность информации для логирования.
        /// </summary>
        /// <param name="logEntry">Проверяемая запись.</param>
        private void CheckLogEntry(LogEntry logEntry)
        {
            // SubsystemId must be greater than zero for every level.
            if (logEntry.SubsystemId <= 0)
                throw new ArgumentException(String.Format("Значение идентификатора прикладной системы должно быть больше нуля (указанное значение «{0}»).",
                    logEntry.SubsystemId));

            if (String.IsNullOrEmpty(logEntry.HostName))
                throw new ArgumentException("Поле «Имя хоста» должно быть заполнено.");

            // Business-logic entries must carry an EventId greater than zero. Other levels accept
            // either a positive EventId or a non-empty message.
            if (logEntry.Level == InstrumentationLevel.BusinessLogic)
            {
                if (logEntry.EventId <= 0)
                    throw new ArgumentException("Не указан идентификатор события для сообщения первого уровня.");
            }
            else
                if (logEntry.EventId <= 0 && String.IsNullOrEmpty(logEntry.Message))
                    throw new ArgumentException(String.Format("В сообщении уровня инструментирования «{0}» необходимо указать идентификатор события либо задать текст сообщения.",
                        (Int32)logEntry.Level));
        }

        #endregion

        #region Собственно данные класса

        /// <summary>
        /// Преопределённый уровень записи для случая, когда программист не переопределяет его иными средствами.
        /// </summary>
        private const InstrumentationLevel defaultLevel = InstrumentationLevel.BusinessLogic;

        /// <summary>
        /// Префикс параметра, через который может быть переопределён уровень записи.
        /// </summary>
        private const String argsLevelParametrName = "InstrLevel";
        /// <summary>
        /// Текущий уровень записи журнала.
        /// </summary>
        private InstrumentationLevel _currentLevel;
        /// <summary>
        /// Имя программы, породившей объект.
        /// </summary>
        private String _sourceName;

        /// <summary>
        /// Логическая запись (поток, в который ведётся запись журнала).
        /// </summary>
        private Writer _writer;

        #endregion

    }
}
