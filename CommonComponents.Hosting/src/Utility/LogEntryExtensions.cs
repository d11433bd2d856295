/*
 * Lets a call chain continue from a LogEntry: the extension hands the entry to Logger and returns
 * Logger's result unchanged.
 */
using CommonComponents.Instrumentation;

namespace CommonComponents.Hosting.Utility
{
    /// <summary>
    /// Fluent form of <see cref="Logger.AddMethodNameToEntry(LogEntry)"/>.
    /// </summary>
    public static class LogEntryExtensions
    {
        public static LogEntry AddMethodNameToEntry(this LogEntry logEntry)
        {
            return Logger.AddMethodNameToEntry(logEntry);
        }
    }
}
