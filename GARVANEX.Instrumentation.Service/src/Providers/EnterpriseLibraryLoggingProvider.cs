using System;
using System.Collections.Generic;
using CommonComponents.Instrumentation;
using EntLibLogs = Microsoft.Practices.EnterpriseLibrary.Logging;

namespace GARVANEX.Instrumentation.Service.Providers
{
  /// <summary>
  /// Провайдер логгирования через EntLib Logging Application Block (секция loggingConfiguration).
  /// Поля записи, которых нет в записи EntLib, передаются в ее расширенных свойствах.
  /// </summary>
  public class EnterpriseLibraryLoggingProvider : ILoggingProvider
  {
    /// <summary>
    /// Ключи расширенных свойств, под которыми записываются поля записи.
    /// </summary>
    private static readonly string[] _fields = { "Context", "SubsystemId", "Level", "OrderedID", "BeginID", "ElapsedFromID", "TimeStampString", "MethodName", "Line", "ElapsedTime", "HostName", "ComponentName", "ExceptionInfo" };

    /// <summary>
    /// Признак того, что расширенное свойство несет поле записи, а не свойство, заданное вызывающим.
    /// </summary>
    public static bool IsFieldIntoIntoExtendedProperties(string key)
    {
      return Array.IndexOf(_fields, key) >= 0;
    }

    public void Write(LogEntry logEntry, InstrumentationLevel currentLevel)
    {
      EntLibLogs.LogEntry entry = new EntLibLogs.LogEntry();
      entry.Message = logEntry.Message;
      entry.Title = logEntry.Title;
      entry.EventId = logEntry.EventId;
      entry.Priority = logEntry.Priority;
      entry.Severity = logEntry.Severity;
      entry.TimeStamp = logEntry.TimeStamp;
      foreach (KeyValuePair<string, string> property in logEntry.ExtendedProperties)
      {
        entry.ExtendedProperties[property.Key] = property.Value;
      }

      // Пустые поля не передаются, чтобы форматтеры их не выводили.
      SetField(entry, "Context", string.IsNullOrEmpty(logEntry.Context) ? null : logEntry.Context);
      SetField(entry, "SubsystemId", logEntry.SubsystemId);
      SetField(entry, "Level", (int)logEntry.Level);
      SetField(entry, "OrderedID", logEntry.OrderedID);
      SetField(entry, "BeginID", logEntry.BeginID > 0 ? (object)logEntry.BeginID : null);
      SetField(entry, "ElapsedFromID", logEntry.ElapsedFromID > 0 ? (object)logEntry.ElapsedFromID : null);
      SetField(entry, "TimeStampString", logEntry.TimeStamp.ToString("dd.MM.yyyy HH:mm:ss.fff"));
      SetField(entry, "MethodName", string.IsNullOrEmpty(logEntry.MethodName) ? null : logEntry.MethodName);
      SetField(entry, "Line", logEntry.Line > 0 ? (object)logEntry.Line : null);
      SetField(entry, "ElapsedTime", logEntry.ElapsedTime != LogEntry.UninitializedElapsedTime ? (object)logEntry.ElapsedTime : null);
      SetField(entry, "HostName", logEntry.HostName);
      SetField(entry, "ComponentName", string.IsNullOrEmpty(logEntry.ComponentName) ? null : logEntry.ComponentName);
      SetField(entry, "ExceptionInfo", logEntry.ExceptionInfo);

      EntLibLogs.Logger.Write(entry);
    }

    private static void SetField(EntLibLogs.LogEntry entry, string key, object value)
    {
      // Свойство вызывающего с тем же ключом уступает полю записи.
      entry.ExtendedProperties.Remove(key);
      if (value != null)
      {
        entry.ExtendedProperties.Add(key, value);
      }
    }
  }
}
