/*
 * Declares the logging contract the scope classes call. ShouldLog checks an entry or level against
 * the logger's level, Write can also return an ordered ID, and the two Format overloads build a
 * property pair and an exception record.
 */
using System;
using System.Collections.Generic;

namespace CommonComponents.Instrumentation {
    public interface ILoggerService {
        bool InstrumentationEnabled { get; }
        InstrumentationLevel Level { get; }
        bool ShouldLog(InstrumentationLevel logEntryLevel);
        bool ShouldLog(LogEntry logEntry);
        void Write(LogEntry logEntry);
        void Write(LogEntry logEntry, out long orderedID);
        KeyValuePair<string, string> Format(string extendedPropertyName, object value);
        LogExceptionInfo Format(Exception ex, Exception wrappedEx, bool handled);
    }
}
