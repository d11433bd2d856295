/*
 * Writes a log entry straight to the Windows event log; the logger service uses it to record its
 * own internal errors. The entry is rendered as text by the shared formatter, its severity is
 * mapped to an event log entry type, and its event id and subsystem id are passed as the event id
 * and the category.
 */
using System;
using CommonComponents.GenericHost;
using CommonComponents.Instrumentation;

namespace GARVANEX.Instrumentation.Service.Providers
{
  /// <summary>
  /// Простая реализация провайдера для логгирования сообщений.
  /// Записывает сообщение в системный журнал.
  /// </summary>
  public class SimpleLoggingProvider : ILoggingProvider
  {
    /// <summary>
    /// Заполняет логгируемыми данными (свойствами) запись в системном хранилище.
    /// </summary>
    /// <param name="logEntry">Сообщение, которое требуется залогировать.</param>
    /// <param name="currentLevel">Текущий уровень инструментирования.</param>
    public void Write(LogEntry logEntry, InstrumentationLevel currentLevel)
    {
      // An entry without a host name falls back to the current host's name, which becomes the
      // event source.
      string source = string.IsNullOrEmpty(logEntry.HostName) ? Host.Current.CurrentStatusInfo.HostName : logEntry.HostName;
      // No exception is caught here, so a failure while writing reaches the caller.
      System.Diagnostics.EventLog.WriteEntry(  source
                                                , GARVANEX.Instrumentation.Shared.Formater.LogEntryToTxt(logEntry) 
                                                , Convert(logEntry.Severity)
                                                , logEntry.EventId
                                                , logEntry.SubsystemId
                                                );
    }

    #region МЕТОДЫ

    /// <summary>
    /// Конвертация типов.
    /// </summary>
    /// <param name="traceEventType">Тип события трассировки.</param>
    /// <returns>Тип записи системного журнала.</returns>
    private System.Diagnostics.EventLogEntryType Convert(System.Diagnostics.TraceEventType traceEventType)
    {
      // Critical and Error map to Error and Warning maps to Warning; every other value, including
      // any value not listed, maps to Information, so Verbose becomes Information.
      switch (traceEventType)
      {
        case (System.Diagnostics.TraceEventType.Critical):
        case (System.Diagnostics.TraceEventType.Error):
          return System.Diagnostics.EventLogEntryType.Error;
        case (System.Diagnostics.TraceEventType.Warning):
          return System.Diagnostics.EventLogEntryType.Warning;
        case (System.Diagnostics.TraceEventType.Start):
        case (System.Diagnostics.TraceEventType.Stop):
        case (System.Diagnostics.TraceEventType.Suspend):
        case (System.Diagnostics.TraceEventType.Resume):
        case (System.Diagnostics.TraceEventType.Information):
        case (System.Diagnostics.TraceEventType.Transfer):
        case (System.Diagnostics.TraceEventType.Verbose):
        default:
          return System.Diagnostics.EventLogEntryType.Information;
      }
    }

    #endregion
  }
}
