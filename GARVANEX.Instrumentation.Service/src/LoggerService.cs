using System;
using System.Collections.Generic;
using CommonComponents.GenericHost;
using CommonComponents.Instrumentation;
using System.Runtime.Remoting.Lifetime;
using CommonComponents.Shared;
using GARVANEX.Instrumentation.Service.Providers;

namespace GARVANEX.Instrumentation.Service
{
  /// <summary>
  /// Реализация сервиса логгирования.
  /// Класс-обертка вокруг сервиса логгирования из библиотеки EntLib Logging Application Block,
  /// обеспечивающая контроль за вводом данных и уровнем инструментирования.
  /// </summary>
  public class LoggerService : MarshalByRefObject, ILoggerService
  {
    #region Поля
    /// <summary>
    /// Уровень инструментирования по умолчанию.
    /// </summary>
    private const InstrumentationLevel DefaultInstrumentationLevel = InstrumentationLevel._1_ErrorState;

    /// <summary>
    /// Провайдеры уровня инструментирования.
    /// </summary>
    private IProviderCollection<IInstrumentationLevelProvider> _instrumentationLevelProviders;

    /// <summary>
    /// Провайдеры логгирования.
    /// </summary>
    private IProviderCollection<ILoggingProvider> _loggingProviders;

    /// <summary>
    /// Имя обслуживаемого хоста.
    /// </summary>
    private string _hostName;
    #endregion

    #region Конструктор
    /// <summary>
    /// Конструктор класса LoggerService по умолчанию.
    /// </summary>
    /// <param name="hostName">Имя обслуживаемого хоста.</param>
    /// <param name="providerService">Инстанс провайдера сервисов.</param>
    public LoggerService(string hostName, IProviderService providerService)
    {
      // Проверка аргументов
      if (string.IsNullOrEmpty(hostName))
      {
        // An empty host name is rejected here as well as null, though the exception type names
        // only null.
        throw new ArgumentNullException("hostName");
      }
      if (providerService == null)
      {
        throw new ArgumentNullException("providerService");
      }
      _hostName = hostName;
      // The true argument is passed to both collection lookups; what it changes is decided by the
      // provider service.
      _instrumentationLevelProviders = providerService.GetCollection<IInstrumentationLevelProvider>(true);
      _loggingProviders = providerService.GetCollection<ILoggingProvider>(true);
    }
    #endregion

    #region Реализация ILoggerService
    /// <summary>
    /// Признак того, что инструментирование в процессе (или должно быть) выполняется.
    /// Данное свойство предназначено для того, чтобы можно было повлиять на инструментирование на уровне процесса без необходимости вносить директивные изменения в кодинструментирования.
    /// </summary>
    public bool InstrumentationEnabled => true;

    /// <summary>
    /// Текущий уровень инструментирования.
    /// </summary>
    public InstrumentationLevel Level
    {
      // Read on every call rather than cached, so a change in the default level provider takes
      // effect on the next check.
      get
      {
        IInstrumentationLevelProvider provider;
        if (_instrumentationLevelProviders.TryGetDefault(out provider) == false)
        {
          // With no default level provider the service falls back to error-state only, so only
          // first-level entries pass.
          return DefaultInstrumentationLevel;
        }
        return provider.Level;
      }
    }

    /// <summary>
    /// Признак того, следует ли логгировать в контексте текущего уровня инструментирования сообщение данного уровня.
    /// </summary>
    /// <param name="logEntryLevel">Уровень инструментирования сообщения.</param>
    /// <returns><b>true</b> если следует залогировать сообщение.</returns>
    public bool ShouldLog(InstrumentationLevel logEntryLevel)
    {
      // Lower enum values are more severe; an entry passes when its level is at or below the
      // current one, so a current level of 3 admits 1, 2 and 3.
      return (logEntryLevel <= Level);
    }

    /// <summary>
    /// Признак того, следует ли логгировать в контексте текущего уровня инструментирования сообщение данного уровня.
    /// </summary>
    /// <param name="logEntry">Сообщение для логгирования.</param>
    /// <returns><b>true</b> если следует залогировать сообщение.</returns>
    public bool ShouldLog(LogEntry logEntry)
    {
      if (logEntry == null)
      {
        throw new ArgumentNullException("logEntry");
      }
      return (logEntry.Level <= Level);
    }

    /// <summary>
    /// Сохраняет свойства в архиве в соответствии с правилами инструментирования.
    /// </summary>
    /// <param name="logEntry">Информация, которую следует залогировать.</param>
    public void Write(LogEntry logEntry)
    {
      // Callers that do not need the sequence number still go through the full path and get the
      // same checks.
      long orderedID;
      Write(logEntry, out orderedID);
    }

    /// <summary>
    /// Сохраняет свойства и возвращает идентификатор записи идентификатор в архиве в соответствии с правилами инструментирования.
    /// </summary>
    /// <param name="logEntry">Информация, которую следует залогировать.</param>
    /// <param name="orderedID">Идентификатор записи в журнале.</param>
    public void Write(LogEntry logEntry, out long orderedID)
    {
      if (logEntry == null)
      {
        throw new ArgumentNullException("logEntry");
      }

      // Zero means nothing was written: the entry was an alert, was filtered out, or failed before
      // numbering.
      orderedID = 0;
      // Alert entries are dropped before the level check, so even a current level of alert never
      // writes them.
      if (logEntry.Level == InstrumentationLevel._4_Alert)
      {
        // оповещения не логируем
        return;
      }
      // Проверка уровня инструментирования сообщения
      if (ShouldLog(logEntry) == false)
      {
        return;
      }

      // The host name is filled before validation so that entries without one pass the host name
      // check.
      if (string.IsNullOrEmpty(logEntry.HostName))
      {
        logEntry.HostName = _hostName;
      }
      try
      {
        // Проверка правильности заполнения свойств.
        CheckLogEntry(logEntry);

        // Получение уникального порядкового номера
        orderedID = CommonComponents.Instrumentation.Library.Sequence.GetNext();
        // The number is set on the entry before the provider runs, so providers and formatters see
        // it; a later failure still uses up a number.
        logEntry.OrderedID = orderedID;

        // Выполняем отдельное заполнение времени в силу того, что значение времени добавляется в extendedProperties.
        if (logEntry.TimeStamp == DateTime.MinValue)
        {
          // Only an unset timestamp is replaced, so callers can keep their own time.
          logEntry.TimeStamp = DateTime.Now;
        }

        ILoggingProvider provider;
        if (_loggingProviders.TryGetDefault(out provider) == false)
        {
          throw new InvalidOperationException("Cannot find default logging provider.");
        }
        // The current level is passed along so the provider does not have to query it again.
        provider.Write(logEntry, Level);
      }
      catch (OutOfMemoryException)
      {
        // Fatal runtime exceptions are rethrown without the event log fallback, which could itself
        // fail in that state.
        throw;
      }
      catch (System.Threading.ThreadAbortException)
      {
        throw;
      }
      catch (StackOverflowException)
      {
        throw;
      }
      catch (Exception ex)
      {
        // The failure is written to the event log first, then the original exception goes on to
        // the caller.
        LoggingInternalError(ex, logEntry);
        throw;
      }
    }

    /// <summary>
    /// Форматирует значение расширенного свойства в строковое значение.
    /// </summary>
    /// <param name="extendedPropertyName">Наименование расширенного свойства.</param>
    /// <param name="value">Значение расширенного свойства.</param>
    /// <returns>Отформатированное строковое значение расширенного свойства.</returns>
    public KeyValuePair<string, string> Format(string extendedPropertyName, object value)
    {
      return GARVANEX.Instrumentation.Shared.Formater.FormatExtendedProperty(extendedPropertyName, value);
    }

    public LogExceptionInfo Format(Exception ex, Exception wrappedEx, bool handled)
    {
      return GARVANEX.Instrumentation.Shared.Formater.FormatException(ex, wrappedEx, null, handled);
    }
    #endregion

    #region MarshalByRefObject
    /// <summary>
    /// Инициализирует данные жизненного цикла объекта службой времени существования этого объекта.
    /// </summary>
    /// <returns>Объект, который определяет правила, действующие на время существования этого экземпляра.</returns>
    public override object InitializeLifetimeService()
    {
      // Setting a zero initial lease while the lease is still initial gives this remoted object an
      // infinite lifetime, so it is not collected while clients hold proxies.
      ILease lease = (ILease) base.InitializeLifetimeService();
      if (lease.CurrentState == LeaseState.Initial)
      {
        lease.InitialLeaseTime = TimeSpan.Zero;
      }
      return lease;
    }
    #endregion

    #region Обработка ошибок инструментирования
    /// <summary>
    /// Обработка внутренней ошибки при инструментировании.
    /// </summary>
    /// <param name="ex">Перехваченное исключение.</param>
    /// <param name="logEntry">Сообщение,которое пытались залогировать. Может быть равно null.</param>
    private void LoggingInternalError(Exception ex, LogEntry logEntry)
    {
      // With a null entry the internal error record carries an empty message and only the
      // exception info.
      string errorMessage = string.Empty;
      if (logEntry != null)
      {
        errorMessage = string.Format("Произошла ошибка при попытке залогировать сообщение: {0}", Shared.Formater.LogEntryToTxt(logEntry));
      }
      LogEntry internalErrorLogEntry = new LogEntry(InstrumentationLoggingEvents.ServiceError);
      internalErrorLogEntry.Message = errorMessage;
      internalErrorLogEntry.ExceptionInfo = Shared.Formater.FormatException(ex, null, null, true);
      // A new event log provider is created directly instead of the configured one, so the
      // fallback does not depend on the provider that may have failed.
      SimpleLoggingProvider provider = new SimpleLoggingProvider();
      provider.Write(internalErrorLogEntry, DefaultInstrumentationLevel);
    }
    #endregion Обработка ошибок инструментирования

    #region Проверка сообщений на соответствие правилам инструментирования
    /// <summary>
    /// Проверяет правильность заполнения свойств записи в журнале.
    /// Выбрасывает исключение, в случае если свойства заполнены неправильно.
    /// </summary>
    /// <param name="logEntry">Информация, которую следует залогировать.</param>
    private void CheckLogEntry(LogEntry logEntry)
    {
      // Проверка наличия Id прикладной системы
      if (logEntry.SubsystemId <= 0)
      {
        // The subsystem id must be positive; zero or negative values are rejected before a
        // sequence number is taken.
        throw new ArgumentException(string.Format("Значение идентификатора прикладной системы должно быть больше нуля (указанное значение «{0}»).", logEntry.SubsystemId));
      }

      // Проверка заполнения имени хоста
      if (string.IsNullOrEmpty(logEntry.HostName))
      {
        throw new ArgumentException("Поле «Имя хоста» должно быть заполнено.");
      }

      // Проверка правильности заполнения идентификатора исключения
      if (logEntry.Level == InstrumentationLevel._1_ErrorState)
      {
        // First-level entries need a positive event id; a message alone is not enough.
        if (logEntry.EventId <= 0)
        {
          throw new ArgumentException("Не указан идентификатор события для сообщения первого уровня.");
        }
      }
      else
      {
        // Entries at other levels need either a positive event id or non-empty text.
        if ((logEntry.EventId <= 0) && (string.IsNullOrEmpty(logEntry.Message)))
        {
          throw new ArgumentException(string.Format("В сообщении уровня инструментирования «{0}» необходимо указать идентификатор события либо задать текст сообщения.", (int) logEntry.Level));
        }
      }
    }
    #endregion Проверка сообщений на соответствие правилам инструментирования
  }
}
