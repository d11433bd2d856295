using System;
using System.Collections.Generic;
using CommonComponents.Instrumentation;
using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.GenericHost.Utility.Instrumentation.Adapters
{
    /// <summary>
    /// The host's logging API uses <see cref="ILogWriter"/>.
    /// The CommonComponents.Instrumentation API uses <see cref="CommonComponents.Instrumentation.ILoggerService"/>.
    /// This adapter class serves as an implementation of the latter
    /// where an implementation of the former is supplied.
    /// </summary>
    [Serializable]
    class LoggerServiceAdapter : ILoggerService
	{
		#region Fields

		/// <summary>
		/// Every member dereferences this writer, and the constructor does not check it, so a null
		/// writer fails on first use rather than at construction.
		/// </summary>
		ILogWriter logWriter;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="LoggerServiceAdapter"/> class.
		/// </summary>
		/// <param name="logWriter">The log writer.</param>
		public LoggerServiceAdapter(ILogWriter logWriter)
		{
			this.logWriter = logWriter;
		}

		#endregion

		#region ILoggerService members

		/// <summary>
		/// Gets a value indicating whether the instrumentation features are enabled.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if instrumentation is enabled; otherwise, <c>false</c>.
		/// </value>
		public bool InstrumentationEnabled
		{
			// Always reports enabled; any filtering is left to the writer through Level and
			// ShouldLog.
			get { return true; }
		}

		/// <summary>
		/// Gets the instrumentation level.
		/// </summary>
		/// <value>The instrumentation level.</value>
		public InstrumentationLevel Level
		{
			// The writer's level enum is translated on each read, so a change in the writer's
			// level shows up here at once.
			get { return InstrumentationLevelConverter.Convert(logWriter.Level); }
		}

		/// <summary>
		/// Determines whether the specified log entry is to be written
		/// in the log file based on its log level determined by
		/// configuration settings.
		/// </summary>
		/// <param name="logEntry">The log entry.</param>
		/// <returns>
		/// <c>true</c> if the current log entry is filtered based on its log
		/// level; otherwise, <c>false</c>.
		/// </returns>
		public bool ShouldLog(LogEntry logEntry)
		{
			return ShouldLog(logEntry.Level);
		}

		/// <summary>
		/// Determines whether a log entry is to be written
		/// in the log file based on its log level determined by
		/// configuration settings.  Used to filter log messages,
		/// such as trace and debug entries.
		/// </summary>
		/// <param name="logEntryLevel">The log level of the entry.</param>
		/// <returns>
		/// <c>true</c> if the current log entry is filtered based on its log
		/// level; otherwise, <c>false</c>.
		/// </returns>
		public bool ShouldLog(InstrumentationLevel logEntryLevel)
		{
			return logWriter.ShouldWrite(InstrumentationLevelConverter.Convert(logEntryLevel));
		}

		/// <summary>
		/// Writes the specified log entry.
		/// </summary>
		/// <param name="logEntry">The log entry.</param>
		public void Write(LogEntry logEntry)
		{
			// The ordered ID is required by the shared path but discarded by this overload.
			long orderedID;
			Write(logEntry, out orderedID);
		}

		/// <summary>
		/// Writes the specified log entry.
		/// </summary>
		/// <param name="logEntry">The log entry.</param>
		/// <param name="orderedID">The log entry's ordered transaction ID.</param>
		public void Write(LogEntry logEntry, out long orderedID)
		{
			// Always passes a dictionary, even an empty one, so the writer never receives null
			// extended properties.
			Dictionary<string, object> extendedProperties = new Dictionary<string, object>();
			if (logEntry.ExtendedProperties != null && logEntry.ExtendedProperties.Count > 0)
			{
				foreach (KeyValuePair<string, string> kvp in logEntry.ExtendedProperties)
				{
                    // Add throws on a duplicate key; the values stay strings, only typed as object
                    // here.
                    extendedProperties.Add(kvp.Key, kvp.Value);
				}
			}

            LogWriterEntry logWriterEntry = new LogWriterEntry(InstrumentationLevelConverter.Convert(logEntry.Level),
				logEntry.EventId, logEntry.Severity, logEntry.Priority, logEntry.Title, logEntry.Message,
				extendedProperties);

			// These values are copied after construction because the LogWriterEntry constructor
			// does not take them.
			logWriterEntry.BeginId = logEntry.BeginID;
			logWriterEntry.OrderedId = logEntry.OrderedID;
			logWriterEntry.Timestamp = logEntry.TimeStamp;
			logWriterEntry.MethodName = logEntry.MethodName;
            logWriterEntry.ElapsedTime = logEntry.ElapsedTime;
 
			// The ID reported back to the caller is the one the writer returns, not the one copied
			// in from the entry.
			orderedID = logWriter.Write(logWriterEntry);
		}

		/// <summary>
		/// Formats the specified extended property.
		/// </summary>
		/// <param name="extendedPropertyName">Name of the extended property.</param>
		/// <param name="value">The value.</param>
		/// <returns>The formatted extended property.</returns>
		public KeyValuePair<string, string> Format(string extendedPropertyName, object value)
		{
			// A null name is rejected; a null value is allowed and formats to a null string.
			if (extendedPropertyName == null)
			{
				throw new ArgumentNullException("extendedPropertyName");
			}
			return new KeyValuePair<string, string>(extendedPropertyName, value != null ? value.ToString() : null);
		}

		/// <summary>
		/// Records the exception, its inner chain and, when given, the exception that wraps it.
		/// </summary>
		public LogExceptionInfo Format(Exception ex, Exception wrappedEx, bool handled)
		{
			return new LogExceptionInfo
			{
				Type = ex.GetType().ToString(), Message = ex.Message, StackTrace = ex.StackTrace, HelpLink = ex.HelpLink,
				Handling = handled ? HandlingResults.HandledAndContinued : wrappedEx != null ? HandlingResults.HandledAndWrapped : HandlingResults.Unhandled,
				InnerException = ex.InnerException != null ? Format(ex.InnerException, null, false) : null,
				WrapperInfo = wrappedEx != null ? Format(wrappedEx, null, handled) : null,
			};
		}

		#endregion
	}
}
