using System;
using System.Collections.Generic;
using System.Text;
using CommonComponents.Instrumentation;
using System.Diagnostics;
using System.Threading;
using System.Security.Principal;

namespace GARVANEX.Instrumentation.Shared
{
  /// <summary> 
  /// Вспомогательный класс для форматирования
  /// </summary>
  static class Formater
  {

    #region ФОРМАТИРОВАНИЕ СООБЩЕНИЙ ДЛЯ ВЫВОДА

    /// <summary>
    /// Представляет сообщение <see cref="LogEntry"/> в виде строки.
    /// </summary>
    /// <param name="logEntry">Сообщение.</param>
    /// <returns>Сообщение <see cref="LogEntry"/> в виде строки.</returns>
    public static string LogEntryToTxt(LogEntry logEntry)
    {
      return LogEntryToTxt(logEntry, 0);
    }
    /// <summary>
    /// Представляет сообщение <see cref="LogEntry"/> в виде строки.
    /// </summary>
    /// <param name="logEntry">Сообщение.</param>
    /// <param name="indentLevel">Уровень отступа.</param>
    /// <returns>Сообщение <see cref="LogEntry"/> в виде строки.</returns>
    public static string LogEntryToTxt(LogEntry logEntry, int indentLevel)
    {
      int innerIndentLevel = indentLevel + 1;
      // Four spaces per indent level; level 1 gives four spaces of indent.
      string indentString = "".PadLeft(indentLevel * 4, ' ');

      StringBuilder logEntryAsText = new StringBuilder();
      // ID прикладной системы
      logEntryAsText.AppendFormat("{0}SubsystemId: {1}\r\n", indentString, logEntry.SubsystemId); 
      // порядковый номер
      logEntryAsText.AppendFormat("{0}OrderedID: {1}\r\n", indentString, logEntry.OrderedID); 
      // ID начала операции
      logEntryAsText.AppendFormat("{0}BeginID: {1}\r\n", indentString, (logEntry.BeginID > 0)?(logEntry.BeginID.ToString()):string.Empty); 
      // имя сервера
      logEntryAsText.AppendFormat("{0}HostName: {1}\r\n", indentString, (logEntry.HostName ?? string.Empty)); 
      // SubsystemId appears twice in the output, here and at the top.
      logEntryAsText.AppendFormat("{0}SubsystemId: {1}\r\n", indentString, logEntry.SubsystemId); 
      // Текст
      logEntryAsText.AppendFormat("{0}Message: {1}\r\n", indentString, (logEntry.Message ?? string.Empty)); 
      // важность сообщения
      logEntryAsText.AppendFormat("{0}Severity: {1}\r\n", indentString, logEntry.Severity);
      // уровень
      logEntryAsText.AppendFormat("{0}Level: {1}\r\n", indentString, (int)logEntry.Level);
      // id события
      logEntryAsText.AppendFormat("{0}EventId: {1}\r\n", indentString, logEntry.EventId);
      // Категории
      logEntryAsText.AppendFormat("{0}Context: {1}\r\n", indentString, (logEntry.Context ?? string.Empty));
      // приоритет
      logEntryAsText.AppendFormat("{0}Priority: {1}\r\n", indentString, logEntry.Priority);
      // Заголовок
      logEntryAsText.AppendFormat("{0}Title: {1}\r\n", indentString, (logEntry.Title ?? string.Empty));
      // Момент времени регистрации события
      logEntryAsText.AppendFormat("{0}TimeStamp: {1}\r\n", indentString, logEntry.TimeStamp.ToString("dd.MM.yyyy HH:mm:ss.fff"));

      // Имя метода
      logEntryAsText.AppendFormat("{0}MethodName: {1}\r\n", indentString, (logEntry.MethodName ?? string.Empty));
      // Строка
      logEntryAsText.AppendFormat("{0}Line: {1}\r\n", indentString, logEntry.Line);
      // Наименование компоненты
      logEntryAsText.AppendFormat("{0}ComponentName: {1}\r\n", indentString, (logEntry.ComponentName ?? string.Empty));
      // Идентификатор процесса
      logEntryAsText.AppendFormat("{0}Process ID: {1}\r\n", indentString, ProcessID);
      // Идентификатор потока
      logEntryAsText.AppendFormat("{0}Win32 Thread Id: {1}\r\n", indentString, ThreadID);
      // Имя машины
      logEntryAsText.AppendFormat("{0}Machine: {1}\r\n", indentString, MachineName);
      // Имя домена
      logEntryAsText.AppendFormat("{0}Application Domain: {1}\r\n", indentString, AppDomainName);
      // Имя процесса
      logEntryAsText.AppendFormat("{0}Process Name: {1}\r\n", indentString, ProcessName);
      // Имя потока
      logEntryAsText.AppendFormat("{0}Thread Name: {1}\r\n", indentString, ThreadName);
      // время выполнения
      logEntryAsText.AppendFormat("{0}ElapsedTime: {1}\r\n", indentString, (logEntry.ElapsedTime != CommonComponents.Instrumentation.LogEntry.UninitializedElapsedTime) ? logEntry.ElapsedTime.ToString() : string.Empty);
      // время выполнения относительно ID
      logEntryAsText.AppendFormat("{0}ElapsedFromID: {1}\r\n", indentString, (logEntry.ElapsedFromID > 0) ? logEntry.ElapsedFromID.ToString() : string.Empty);

      // расширенные поля
      if (logEntry.ExtendedProperties != null)
      {
        // No line break follows the header, so the first property shares its line; the break is
        // added only when there are no properties.
        logEntryAsText.AppendFormat("{0}ExtendedProperties:", indentString);
        foreach (string propertyName in logEntry.ExtendedProperties.Keys)
        {
          logEntryAsText.AppendFormat("{0}{1} - {2}\r\n", indentString, propertyName, (logEntry.ExtendedProperties[propertyName] ?? "<NULL>"));
        }
        if (logEntry.ExtendedProperties.Count == 0) logEntryAsText.Append("\r\n");
      }

      // Информация об исключении
      if (null != logEntry.ExceptionInfo)
      {
        logEntryAsText.AppendFormat("{0}ExceptionInfo:\r\n", indentString);
        logEntryAsText.Append(LogExceptionInfoAsTxt(logEntry.ExceptionInfo, innerIndentLevel));
      }

      return logEntryAsText.ToString();
    }

    /// <summary>
    /// Формирование сообщения об ошибке, для запись в журнал.
    /// </summary>
    /// <param name="logEntry">Сообщение, запись которого привела к возникновению ошибки.</param>
    /// <param name="errorMessage">Описание ошибки.</param>
    /// <param name="currentInstrumentationLevel">Текущий уровень инструментирования.</param>
    /// <returns>Сообщение об ошибке.</returns>
    public static LogEntry CreateLogEntryForFailedLogEntry(LogEntry logEntry, string errorMessage, InstrumentationLevel currentInstrumentationLevel)
    {
      if (logEntry == null)
      {
        throw new ArgumentNullException("logEntry");
      }

      string message;
      // The original entry is indented one level beneath the error text.
      message = string.Format("{0}\r\nИсходное сообщение:\r\n{1}", (errorMessage ?? string.Empty), LogEntryToTxt(logEntry, 1));
      // формирование стека вызовов
      StackTrace stack = new StackTrace(1, true);
      message = string.Format("{0}\r\nСтек:\r\n{1}", message, stack.ToString());

      // Формирование сообщения об ошибке
      LogEntry errorLogEntry = new LogEntry(InstrumentationLoggingEvents.LogEntryError);
      errorLogEntry.Message = message;
      return errorLogEntry;
    }

    /// <summary>
    /// Формирует информацию об исключении в струткуру LogExceptionInfo,
    /// которая может заполняться в сообщении для записи в журнал.
    /// </summary>
    /// <param name="ex">Исключение.</param>
    /// <param name="wrappedEx">Ошибара, которая будет выбрасывать в релизе (может быть равно null).</param>
    /// <param name="policyName">Имя EntLib-политики обработки исключения.</param>
    /// <param name="handled">Признак того, что исключение уже обработано.</param>
    /// <returns>Информация об исключении.</returns>
    public static LogExceptionInfo FormatException(Exception ex, Exception wrappedEx, string policyName, bool handled)
    {
      // Создание структуры исключения, оборачивающего дополнительную информацию об исключении 
      // (подставляемом вместо оригинального исключения)
      LogExceptionInfo logExceptionInfo = new LogExceptionInfo();

      // заполнение параметров
      logExceptionInfo.Type = ex.GetType().ToString();
      // Accessing ex members assumes ex is not null; a null argument throws
      // NullReferenceException.
      logExceptionInfo.Message = ex.Message;
      logExceptionInfo.PolicyName = policyName;
      logExceptionInfo.HelpLink = ex.HelpLink;
      if (ex.Data != null)
      {
        foreach (object key in ex.Data.Keys)
        {
          // Null data values are written as "<NULL>" so the value always holds a string.
          logExceptionInfo.Data.Add(key.ToString(), ((ex.Data[key] != null) ? (ex.Data[key].ToString()) : "<NULL>"));
        }
      }

      // Оборачиваемые исключения
      if (wrappedEx == null)
      {
        // Inner exceptions are followed only when nothing wraps the exception; a wrapped exception
        // records the wrapper instead.
        logExceptionInfo.Handling = (handled) ? HandlingResults.LogCallerRethrowing : HandlingResults.Rethrowing;
        logExceptionInfo.StackTrace = ex.StackTrace;
        // Добавление информации о внутренних исключениях
        if (ex.InnerException != null)
        {
          // Inner exceptions are recorded as unhandled and follow the whole chain by recursion.
          logExceptionInfo.InnerException = FormatException(ex.InnerException, null, null, false);
        }
      }
      else
      {
        logExceptionInfo.Handling = (handled) ? HandlingResults.LogCallerRethrowing : HandlingResults.Wrapping;
        // Passing handled on keeps the wrapper's handling result in line with the outer one.
        logExceptionInfo.WrapperInfo = FormatException(wrappedEx, null, null, handled);
      }

      return logExceptionInfo;
    }

    /// <summary>
    /// Форматирует значение расширенного свойства в строковое значение.
    /// </summary>
    /// <param name="extendedPropertyName">Наименование расширенного свойства.</param>
    /// <param name="value">Значение расширенного свойства.</param>
    /// <returns>Отформатированное строковое значение расширенного свойства.</returns>
    public static KeyValuePair<string, string> FormatExtendedProperty(string extendedPropertyName, object value)
    {
      if (extendedPropertyName == null)
      {
        throw new ArgumentNullException("extendedPropertyName");
      }
      return new KeyValuePair<string, string>(extendedPropertyName, ((value != null) ? (value.ToString()) : null));
    }

    #endregion

    #region ФОРМАТИРОВАНИЕ ЗНАЧЕНИЙ

    /// <summary>
    /// Конвертация целочисленного значения в значение перечисления <see cref="InstrumentationLevel" />.
    /// </summary>
    /// <param name="numLevel">Целочисленное значение, представляющее уровень инструментирования.</param>
    /// <returns>Значение перечисления <see cref="InstrumentationLevel" />.</returns>
    public static InstrumentationLevel ConvertIntToInstrumentationLevels(int numLevel)
    {
      // Values outside 1 to 3, including negatives, fall to alert, the most permissive level.
      switch (numLevel)
      {
        case 1:
          return InstrumentationLevel._1_ErrorState;
        case 2:
          return InstrumentationLevel._2_Important;
        case 3:
          return InstrumentationLevel._3_Information;
        default:
          return InstrumentationLevel._4_Alert;
      }
    }

    #endregion

    #region ПРИВАТНЫЕ МЕТОДЫ

    /// <summary>
    /// Формирует информацию об исключении в текст.
    /// </summary>
    /// <param name="exceptionInfo">Информация об исключении.</param>
    /// <param name="indentLevel">Уровень отступа.</param>
    /// <returns>Информацию об исключении в текст.</returns>
    public static string LogExceptionInfoAsTxt(LogExceptionInfo exceptionInfo, int indentLevel)
    {
      // The recursion stops at a null inner or wrapper, and the null is shown as "<NULL>".
      if (exceptionInfo == null) return "<NULL>\r\n";

      // Tabs are used here, one per level, unlike the four spaces in LogEntryToTxt.
      string indentString = "".PadLeft(indentLevel, '\t');
      string innerIndentString = "".PadLeft(indentLevel + 1, '\t');

      StringBuilder exceptionAsText = new StringBuilder("\r\n");
      exceptionAsText.AppendFormat("{0}Type: {1}\r\n", indentString, (exceptionInfo.Type ?? string.Empty));
      exceptionAsText.AppendFormat("{0}Message: {1}\r\n", indentString, (exceptionInfo.Message ?? string.Empty));
      exceptionAsText.AppendFormat("{0}UfMessage: {1}\r\n", indentString, (exceptionInfo.UfMessage ?? string.Empty));
      exceptionAsText.AppendFormat("{0}PolicyName: {1}\r\n", indentString, (exceptionInfo.PolicyName ?? string.Empty));
      exceptionAsText.AppendFormat("{0}StackTrace: {1}\r\n", indentString, (exceptionInfo.StackTrace ?? string.Empty));
      exceptionAsText.AppendFormat("{0}HelpLink: {1}\r\n", indentString, (exceptionInfo.HelpLink ?? string.Empty));
      exceptionAsText.AppendFormat("{0}Handling: {1}\r\n", indentString, exceptionInfo.Handling);
      
      exceptionAsText.AppendFormat("{0}Data:", indentString);
      if (exceptionInfo.Data == null)
      {
        exceptionAsText.Append("<NULL>\r\n");
      }
      else
      {
        exceptionAsText.Append("\r\n");
        foreach (string dataKey in exceptionInfo.Data.Keys)
        {
          exceptionAsText.AppendFormat("{0}{1} - {2}\r\n", innerIndentString, dataKey, (exceptionInfo.Data[dataKey] ?? "<NULL>"));
        }
      }

      exceptionAsText.AppendFormat("{0}InnerException:", indentString); 
      exceptionAsText.Append(LogExceptionInfoAsTxt(exceptionInfo.InnerException, indentLevel + 1));

      exceptionAsText.AppendFormat("{0}WrapperInfo:", indentString); 
      exceptionAsText.Append(LogExceptionInfoAsTxt(exceptionInfo.WrapperInfo, indentLevel + 1));

      return exceptionAsText.ToString();
    }
    #endregion ПРИВАТНЫЕ МЕТОДЫ

    #region ПОВТОРНО ИСПОЛЬЗУЕМЫЕ ЭЛЕМЕНТЫ

    private static string MachineName
    {
      get
      {
        // A failure reading the property becomes the text of the field, so one unreadable value
        // does not stop the whole entry from being formatted.
        try
        {
          return Environment.MachineName;
        }
        catch (Exception ex)
        {
          return string.Format("Ошибка при попытке прочитать свойство.  Сообщение об ошибке: {0}", ex.Message);
        }
      }
    }

    private static string AppDomainName
    {
      get
      {
        try
        {
          return AppDomain.CurrentDomain.FriendlyName;
        }
        catch (Exception ex)
        {
          return string.Format("Ошибка при попытке прочитать свойство.  Сообщение об ошибке: {0}", ex.Message);
        }
      }
    }

    private static string ThreadName
    {
      get
      {
        try
        {
          // An unnamed thread yields null, which the format writes as empty text.
          return Thread.CurrentThread.Name;
        }
        catch (Exception ex)
        {
          return string.Format("Ошибка при попытке прочитать свойство.  Сообщение об ошибке: {0}", ex.Message);
        }
      }
    }

    private static string ProcessID
    {
      get
      {
        return Process.GetCurrentProcess().Id.ToString();
      }
    }

    private static string ProcessName
    {
      get
      {
        return Process.GetCurrentProcess().ProcessName;
      }
    }

    private static string ThreadID
    {
      get
      {
        return Thread.CurrentThread.ManagedThreadId.ToString();
      }
    }
#endregion
  }
}
