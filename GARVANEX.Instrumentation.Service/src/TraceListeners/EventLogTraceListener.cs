using System;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common;

namespace GARVANEX.Instrumentation.Service.TraceListeners
{
  /// <summary>
  /// Представляет запись информации в Журнал событий Windows.
  /// </summary>
  [ConfigurationElementType(typeof(CustomTraceListenerData))]
  public class EventLogTraceListener: CustomTraceListener
  {
    /// <summary>
    /// Имя атрибута файла конфигурации, определяющего имя Журнала событий Windows.
    /// </summary>
    private const string logAttributeName = "Log";

    /// <summary>
    /// Имя атрибута файла конфигурации, определяющего имя машины.
    /// </summary>
    private const string machineNameAttributeName = "MachineName";

    /// <summary>
    /// Имя атрибута файла конфигурации, определяющего источник записей в Журнале событий Windows. 
    /// В качестве источника записи следует указать имя приложения.
    /// </summary>
    private const string sourceAttributeName = "Source";

    /// <summary>
    /// Имя Журнала событий Windows по умолчанию.
    /// </summary>
    private const string defaultLogName = "Application";

    /// <summary>
    /// Имя машины по умолчанию.
    /// </summary>
    private const string defaultMachineName = ".";

    private string _logName = defaultLogName;
    /// <summary>
    /// Here "." stands for the local machine, as in the EventLog API.
    /// </summary>
    private string _machineName = ".";
    /// <summary>
    /// Источник записей в Журнале событий Windows. 
    /// В качестве источника записи следует указать имя приложения.
    /// </summary>
    private string _source = null;
    /// <summary>
    /// Флаг, устанавливаемый в положение true после чтения конфигурации.
    /// </summary>
    private bool _configRead = false;
    /// <summary>
    /// Объект, используемый для синхронизации потоков при чтении конфигурации.
    /// </summary>
    private object _configReadLock = new object();
    /// <summary>
    /// Объект, используемый для синхронизации потоков при создании ресурса для записи в Журнал событий Windows.
    /// </summary>
    private object _createEventLogLock = new object();
    /// <summary>
    /// Объект, фиксирующий события в журнале
    /// </summary>
    EventLog _eventLog = null;

    /// <summary>
    /// Записывает в Журнал событий Windows информацию, включающую событие, идентификатор события, важность записи, 
    /// и упорядоченный набор объектов.
    /// </summary>
    /// <param name="eventCache">Объект <see cref="TraceEventCache"/>, содержащий кэшированную информацию о текущем событии трассировки.</param>
    /// <param name="source">Источник записи информации в Журнал событий Windows. 
    /// В качестве источника записи следует указать имя приложения.</param>
    /// <param name="eventType">Одно из значений <see cref="TraceEventType"/>, которое задает тип уровень важности события.</param>
    /// <param name="id">Идентификатор события.</param>
    /// <param name="data">Объект, который следует записать.</param>
    public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
    {
      // Записываем сообщение.
      if (data is LogEntry)
      {
        LogEntry entry = data as LogEntry;

        // Without a formatter only the message text is written, with none of the other fields.
        if (Formatter != null)
        {
          // The category is read from the SubsystemId extended property, which must be a short or
          // absent.
          EventLog.WriteEntry(Formatter.Format(entry)
                              , ConvertTraceEventTypeToEventLogEntryType(entry.Severity)
                              , entry.EventId
                              , GetShortValueFromExtendedProperties(entry, "SubsystemId") // наименование базового атрибута смотреть в CommonComponents.Instrumentation.LogEntry
                              );
        }
        else
        {
          EventLog.WriteEntry(entry.Message
                              , ConvertTraceEventTypeToEventLogEntryType(entry.Severity)
                              , entry.EventId
                              , GetShortValueFromExtendedProperties(entry, "SubsystemId") // наименование базового атрибута смотреть в CommonComponents.Instrumentation.LogEntry
                              );
        }
      }
      else
        base.TraceData(eventCache, source, eventType, id, data);
    }

    /// <summary>
    /// Записывает в Журнал событий Windows информацию, включающую событие, идентификатор события, важность записи, 
    /// и упорядоченный набор объектов.
    /// </summary>
    /// <param name="eventCache">Объект <see cref="TraceEventCache"/>, содержащий кэшированную информацию о текущем событии трассировки.</param>
    /// <param name="source">Источник записи информации в Журнал событий Windows. 
    /// В качестве источника записи следует указать имя приложения.</param>
    /// <param name="eventType">Одно из значений <see cref="TraceEventType"/>, которое задает тип уровень важности события.</param>
    /// <param name="id">Идентификатор события.</param>
    /// <param name="data">Упорядоченный набор объектов для записи.</param>
    public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
    {
      // Each item is written as a separate event log entry.
      foreach (object dataItem in data)
      {
        TraceData(eventCache, source, eventType, id, dataItem);
      }
    }

    /// <summary>
    /// Записывает сообщение в текущий приемник трассировки Журнала событий Windows.
    /// </summary>
    /// <param name="message">Записываемое сообщение.</param>
    public override void Write(string message)
    {
      EventLog.WriteEntry(message);
    }

    /// <summary>
    /// Записывает сообщение в текущий приемник трассировки Журнала событий Windows, сопровождаемое признаком конца строки.
    /// </summary>
    /// <param name="message">Записываемое сообщение.</param>
    public override void WriteLine(string message)
    {
      // Event log entries have no line terminator, so WriteLine does the same as Write.
      Write(message);
    }

    #region PRIVATE METHODS

    /// <summary>
    /// Получает ресурс для записи информации в Журнал событий Windows. При необходимости производит его создание.
    /// </summary>
    private EventLog EventLog
    {
      get
      {
        // A quick check without the lock; creation is guarded by a second check inside it.
        if (_eventLog != null)
        {
          return _eventLog;
        }

        // Configuration is read before the lock, so a missing Source throws before any EventLog is
        // created.
        ReadConfiguration();

        lock (_createEventLogLock)
        {
          // Пессиместическое блокирование из сценария создания объекта LogWriter.
          if (_eventLog != null)
          {
            return _eventLog;
          }
          _eventLog = new EventLog(LogName, MachineName, Source);
        }
        return _eventLog;
      }
    }

    /// <summary>
    /// Читает конфигурацию.
    /// </summary>
    private void ReadConfiguration()
    {
      if (_configRead)
      {
        return;
      }

      lock (_configReadLock)
      {
        // Пессиместическое блокирование из сценария создания объекта LogWriter.
        if (_configRead)
        {
          return;
        }

        // Выбор имени источника из конфигурации - обязательный атрибут.
        if (!Attributes.ContainsKey(sourceAttributeName) || String.IsNullOrEmpty(Attributes[sourceAttributeName]))
        {
          // Without a Source no events can be written; the throw leaves _configRead false, so
          // every write retries and throws again.
          throw new Exception(string.Format("Ошибка в конфигурационных параметрах. Отсутствует наименование источника для записи в Event Log (атрибут «{0}»).", sourceAttributeName));
        }
        _source = Attributes[sourceAttributeName];

        // Выбор имени хоста из конфигурации - необязательный атрибут.
        if (Attributes.ContainsKey(machineNameAttributeName) && !String.IsNullOrEmpty(Attributes[machineNameAttributeName]))
        {
          _machineName = Attributes[machineNameAttributeName];
        }
  
        // Выбор имени журнала из конфигурации - необязательный атрибут.
        if (Attributes.ContainsKey(logAttributeName) && !String.IsNullOrEmpty(Attributes[logAttributeName]))
        {
          _logName = Attributes[logAttributeName];
        }

        // The flag is set last, so other threads never see it true with the fields half filled.
        _configRead = true;
      }
    }

    /// <summary>
    /// Получает имя Журнала событий Windows.  Если не задано, то используется Журнал событий Windows по умолчанию.
    /// </summary>
    private string LogName
    {
      get
      {
        ReadConfiguration();
        return _logName;
      }
    }

    /// <summary>
    /// Получает имя машины.  Если не задано, то используется имя машины по умолчанию.
    /// </summary>
    /// <value>The machine name.</value>
    private string MachineName
    {
      get
      {
        ReadConfiguration();
        return _machineName;
      }
    }

    /// <summary>
    /// Получает источник записей в Журнале событий Windows. 
    /// В качестве источника записи следует указать имя приложения.
    /// </summary>
    private string Source
    {
      get
      {
        ReadConfiguration();
        return _source;
      }
    }

    private short GetShortValueFromExtendedProperties(LogEntry entry, string propertyName)
    {
      // Missing properties give category 0.
      if (entry.ExtendedProperties == null) return 0;
      if (!entry.ExtendedProperties.ContainsKey(propertyName)) return 0;
      object value = entry.ExtendedProperties[propertyName];

      // Only a boxed Int16 is accepted; an int of the same value fails this check.
      if (!(value is short))
      {
        throw new Exception(
          string.Format(
            "Сообщение журнала событий. Расширенное свойство «{0}» должно иметь тип «Int16» (используемый тип «{1}»).",
            propertyName, value.GetType().FullName));
      }
      return (short) value;
    }

    private EventLogEntryType ConvertTraceEventTypeToEventLogEntryType(TraceEventType traceEventType)
    {
      switch (traceEventType)
      {
        case (TraceEventType.Error):
        case (TraceEventType.Critical):
          return EventLogEntryType.Error;
        case (TraceEventType.Warning):
          return EventLogEntryType.Warning;
        default:
          return EventLogEntryType.Information;
      }
    }

    #endregion
  }
}
