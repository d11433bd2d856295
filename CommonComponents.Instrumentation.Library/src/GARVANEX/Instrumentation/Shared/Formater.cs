/*
 * Static helpers that turn log entries and exceptions into text and into the shapes the writers
 * use. LogEntryToTxt renders every LogEntry field, plus current process, thread and machine
 * details, as "Name: value" lines. It delegates exceptions to LogExceptionInfoAsTxt, which
 * recurses through inner and wrapper info. FormatException builds that LogExceptionInfo tree from
 * live exceptions, and CreateLogEntryForFailedLogEntry wraps a rendered entry and the caller's
 * stack into a new error entry. Small converters turn property values into strings and integers
 * into InstrumentationLevel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using CommonComponents.Instrumentation;

namespace GARVANEX.Instrumentation.Shared
{
	/// <summary>
	/// Содержит вспомогательные функции для форматирования данных журнала для записи в различные источники (EventLog|TraceFile|Debug)
	/// </summary>
	static class Formater
	{
		#region Public methods

        /// <summary>
        /// Top-level rendering with no indentation; this is the form Writer.Write uses.
        /// </summary>
        public static string LogEntryToTxt(LogEntry logEntry)
        {
            return LogEntryToTxt(logEntry, 0);
        }

		public static string LogEntryToTxt(LogEntry logEntry, int indentLevel)
		{
			// Entry fields are indented with four spaces per level, while exception details use
			// tabs one level deeper. For example, indentLevel 1 gives four spaces on each field
			// and two tabs on the exception lines.
			int exceptionIndentLevel = indentLevel + 1;
			var indent = "".PadLeft(indentLevel * 4, ' ');

			var ret = new StringBuilder();

            ret.AppendFormat("{0}SubsystemId: {1}\r\n", indent, ((LogEntryTemplate)logEntry).SubsystemId);
            ret.AppendFormat("{0}OrderedID: {1}\r\n", indent, logEntry.OrderedID);
            // BeginID and ElapsedFromID print as blank unless positive, so a zero or negative id
            // gives just "BeginID: ".
            ret.AppendFormat("{0}BeginID: {1}\r\n", indent, logEntry.BeginID > 0L ? logEntry.BeginID.ToString() : string.Empty);
            ret.AppendFormat("{0}HostName: {1}\r\n", indent, logEntry.HostName ?? string.Empty);
			ret.AppendFormat("{0}SubsystemId: {1}\r\n", indent, ((LogEntryTemplate)logEntry).SubsystemId);
			ret.AppendFormat("{0}Message: {1}\r\n", indent, logEntry.Message ?? string.Empty);
			ret.AppendFormat("{0}Severity: {1}\r\n", indent, logEntry.Severity);
			ret.AppendFormat("{0}Level: {1}\r\n", indent, (int)logEntry.Level);
			ret.AppendFormat("{0}EventId: {1}\r\n", indent, logEntry.EventId);
			ret.AppendFormat("{0}Context: {1}\r\n", indent, logEntry.Context ?? string.Empty);
			ret.AppendFormat("{0}Priority: {1}\r\n", indent, logEntry.Priority);
			ret.AppendFormat("{0}Title: {1}\r\n", indent, logEntry.Title ?? string.Empty);
			ret.AppendFormat("{0}TimeStamp: {1}\r\n", indent, logEntry.TimeStamp.ToString("dd.MM.yyyy HH:mm:ss.fff"));
			ret.AppendFormat("{0}MethodName: {1}\r\n", indent, logEntry.MethodName ?? string.Empty);
            ret.AppendFormat("{0}Line: {1}\r\n", indent, logEntry.Line);
            ret.AppendFormat("{0}ComponentName: {1}\r\n", indent, logEntry.ComponentName ?? string.Empty);
			// Process, thread and machine values describe the thread doing the formatting at that
			// moment, not necessarily the one that created the entry.
			ret.AppendFormat("{0}Process ID: {1}\r\n", indent, ProcessID);
            ret.AppendFormat("{0}Win32 Thread Id: {1}\r\n", indent, ThreadID);
            
			ret.AppendFormat("{0}Machine: {1}\r\n", indent, MachineName);
            ret.AppendFormat("{0}Application Domain: {1}\r\n", indent, AppDomainName);
			ret.AppendFormat("{0}Process Name: {1}\r\n", indent, ProcessName);
			ret.AppendFormat("{0}Thread Name: {1}\r\n", indent, ThreadName);
            // A blank value means the elapsed time still equals the
            // LogEntry.UninitializedElapsedTime marker.
            ret.AppendFormat("{0}ElapsedTime: {1}\r\n", indent, logEntry.ElapsedTime != LogEntry.UninitializedElapsedTime ? logEntry.ElapsedTime.ToString() : string.Empty);
            ret.AppendFormat("{0}ElapsedFromID: {1}\r\n", indent, logEntry.ElapsedFromID > 0L ? logEntry.ElapsedFromID.ToString() : string.Empty);

            // The header has no line break, so the first pair follows it on the same line. An
            // empty collection gets only a line break, and a null collection omits the section
            // entirely.
            if (logEntry.ExtendedProperties != null)
            {
                ret.AppendFormat("{0}ExtendedProperties:", indent);
                foreach (var key in logEntry.ExtendedProperties.Keys)
                {
                    ret.AppendFormat("{0}{1} - {2}\r\n", indent, key, logEntry.ExtendedProperties[key] ?? "<NULL>");
                }

                if(logEntry.ExtendedProperties.Count == 0)
                {
                    ret.Append("\r\n");
                }

            }

            // The exception section appears only when exception info is attached.
            if (logEntry.ExceptionInfo != null)
			{
                ret.AppendFormat("{0}ExceptionInfo:\r\n", indent);
				ret.Append(LogExceptionInfoAsTxt(logEntry.ExceptionInfo, exceptionIndentLevel));
			}

			return ret.ToString();
		}

        /// <summary>
        /// Formats log entry to display in log when publishing log entry is failed
        /// </summary>
        /// <param name="logEntry"></param>
        /// <param name="errorMessage"></param>
        /// <param name="currentInstrumentationLevel"></param>
        /// <returns></returns>
        public static LogEntry CreateLogEntryForFailedLogEntry(LogEntry logEntry, string errorMessage, InstrumentationLevel currentInstrumentationLevel)
        {
            if (logEntry == null)
            {
                throw new ArgumentNullException("logEntry");
            }

            // The original entry is rendered one level deep so it stands out beneath the error
            // text.
            string message = string.Format("{0}\r\nИсходное сообщение:\r\n{1}", errorMessage ?? string.Empty, LogEntryToTxt(logEntry, 1));
            // Skipping one frame starts the trace at this method's caller; true requests file and
            // line details where available.
            System.Diagnostics.StackTrace currentStack = new System.Diagnostics.StackTrace(1, true);
            message = string.Format("{0}\r\nСтек:\r\n{1}", message, currentStack.ToString()); 

            // Only the message is set; every other field keeps whatever the LogEntry constructor
            // gives it for this event id.
            LogEntry ret = new LogEntry(InstrumentationLoggingEvents.LogEntryError);
            ret.Message = message;
            return ret;
        }

		/// <summary>
		/// With no wrapper, the stack trace and the whole inner-exception chain are recorded. With
		/// a wrapper, only the wrapper is recorded, as WrapperInfo, and ex's own stack trace and
		/// inner exceptions are left out.
		/// </summary>
		public static LogExceptionInfo FormatException(Exception ex, Exception wrappedEx, string policyName, bool handled)
		{
			var exceptionInfo = new LogExceptionInfo();
			exceptionInfo.Type = ex.GetType().ToString();
			exceptionInfo.Message = ex.Message;
			exceptionInfo.PolicyName = policyName;
			exceptionInfo.HelpLink = ex.HelpLink;
			
			if (ex.Data != null)
			{
				foreach (object key in ex.Data.Keys)
				{
					// A null data value is stored as the "<NULL>" marker so a value is always
					// present.
					exceptionInfo.Data.Add(key.ToString(), ex.Data[key] != null ? ex.Data[key].ToString() : "<NULL>");
				}
			}

			if (wrappedEx == null)
			{
				exceptionInfo.Handling = handled ? HandlingResults.HandledAndContinued : HandlingResults.Unhandled;
				exceptionInfo.StackTrace = ex.StackTrace;
				if (ex.InnerException != null)
				{
					// Inner exceptions are formatted with no policy and handled false, so they
					// always show as Unhandled.
					exceptionInfo.InnerException = FormatException(ex.InnerException, null, null, false);
				}
			}
			else
			{
				exceptionInfo.Handling = handled ? HandlingResults.HandledAndContinued : HandlingResults.HandledAndWrapped;
				// The wrapper gets the same handled flag but no policy name; its own inner
				// exceptions are formatted through the no-wrapper branch.
				exceptionInfo.WrapperInfo = FormatException(wrappedEx, null, null, handled);
			}

			return exceptionInfo;
		}

		/// <summary>
		/// Форматирует экстендед пропертю в вид пригодный для сериализации.
		/// </summary>
		/// <param name="extendedPropertyName">Имя пропертю</param>
		/// <param name="value">Значение пропертю</param>
		/// <returns>KeyValyePair где значение в строку предварительно сериализованного объекта</returns>
		public static KeyValuePair<string, string> FormatExtendedProperty(string extendedPropertyName, object value)
		{
			if (extendedPropertyName == null)
			{
				throw new ArgumentNullException("extendedPropertyName");
			}
			
			// Unlike exception data, a null value stays null here rather than becoming a marker.
			return new KeyValuePair<string,string>(extendedPropertyName, value != null ? value.ToString() : null);
		}

		/// <summary>
		/// 1, 2 and 3 map to Standard, Info and Trace; every other number, including 0 and
		/// negatives, falls back to Debug.
		/// </summary>
		public static InstrumentationLevel ConvertIntToInstrumentationLevels(int numLevel)
		{
			switch (numLevel)
			{
				case 1:
					return InstrumentationLevel.Standard;

				case 2:
					return InstrumentationLevel.Info;

				case 3:
					return InstrumentationLevel.Trace;

				default:
					return InstrumentationLevel.Debug;
			}
		}

		/// <summary>
		/// A null argument yields a "&lt;NULL&gt;" line, which is what ends the recursion through
		/// InnerException and WrapperInfo. Output starts with a line break so each nested block
		/// begins below its label. Example: at level 1, fields get one tab, data pairs get two, and
		/// the nested exceptions render at level 2.
		/// </summary>
		public static string LogExceptionInfoAsTxt(LogExceptionInfo exceptionInfo, int indentLevel)
		{
			if (exceptionInfo == null)
			{
				return "<NULL>\r\n";
			}

			var indent = "".PadLeft(indentLevel, '\t');
			var subIndent = "".PadLeft(indentLevel + 1, '\t');
			var ret = new StringBuilder("\r\n");

			ret.AppendFormat("{0}Type: {1}\r\n", indent, exceptionInfo.Type ?? string.Empty);
			ret.AppendFormat("{0}Message: {1}\r\n", indent, exceptionInfo.Message ?? string.Empty);
			ret.AppendFormat("{0}UfMessage: {1}\r\n", indent, exceptionInfo.UfMessage ?? string.Empty);
			ret.AppendFormat("{0}PolicyName: {1}\r\n", indent, exceptionInfo.PolicyName ?? string.Empty);
			ret.AppendFormat("{0}StackTrace: {1}\r\n", indent, exceptionInfo.StackTrace ?? string.Empty);
			ret.AppendFormat("{0}HelpLink: {1}\r\n", indent, exceptionInfo.HelpLink ?? string.Empty);
			ret.AppendFormat("{0}Handling: {1}\r\n", indent, exceptionInfo.Handling);
			// The label is followed either by "<NULL>" on the same line or by a line break and
			// then one pair per line.
			ret.AppendFormat("{0}Data:", indent);
			if (exceptionInfo.Data == null)
			{
				ret.Append("<NULL>\r\n");
			}
			else
			{
				ret.Append("\r\n");
				foreach (var key in exceptionInfo.Data.Keys)
				{
					ret.AppendFormat("{0}{1} - {2}\r\n", subIndent, key, exceptionInfo.Data[key] ?? "<NULL>");
				}
			}

			ret.AppendFormat("{0}InnerException:", indent);
			ret.Append(LogExceptionInfoAsTxt(exceptionInfo.InnerException, indentLevel + 1));
			ret.AppendFormat("{0}WrapperInfo:", indent);
			ret.Append(LogExceptionInfoAsTxt(exceptionInfo.WrapperInfo, indentLevel + 1));

			return ret.ToString();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Any failure reading the value returns an error text carrying the exception message, so
		/// one unreadable field does not abort the whole rendering; the same pattern is used for
		/// the domain and thread names.
		/// </summary>
		private static string MachineName
		{
			get
			{
				try
				{
					return System.Environment.MachineName;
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
					return System.Threading.Thread.CurrentThread.Name;
				}
				catch (Exception ex)
				{
					return string.Format("Ошибка при попытке прочитать свойство.  Сообщение об ошибке: {0}", ex.Message);
				}
			}
		}

		/// <summary>
		/// Unlike the getters above, the process and thread id getters have no try/catch, so their
		/// exceptions reach the caller of LogEntryToTxt.
		/// </summary>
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
                return System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            }
        }

		#endregion
	}
}
