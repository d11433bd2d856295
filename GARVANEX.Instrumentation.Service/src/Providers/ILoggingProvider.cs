/*
 * Declares a contract for writing one log entry, given the caller's current instrumentation level.
 */
using CommonComponents.Instrumentation;

namespace GARVANEX.Instrumentation.Service.Providers
{
    public interface ILoggingProvider
    {
        void Write(LogEntry logEntry, InstrumentationLevel currentLevel);
    }
}
