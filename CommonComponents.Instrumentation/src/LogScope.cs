using CommonComponents.Instrumentation.Contract;

namespace CommonComponents.Instrumentation
{    
    /// <summary>
    /// Provides the ability to track the beginning and ending of a block of code.
    /// </summary>
    public sealed class LogScope : LogScope2State
    {
        /// <summary>
        /// Constructor for a LogScope.
        /// </summary>
        /// <remarks>
        /// This scope will only use a single LogEntry for both the beginning and ending notifiers.
        /// </remarks>
        /// <param name="service">The service that created this scope.</param>
        /// <param name="startEntry">The log entry to start with.</param>
        public LogScope(ILoggerService service, LogEntry startEntry) 
            : base(service, startEntry)
        {
        }

        /// <summary>
        /// Constructor for a LogScope.
        /// </summary>
        /// <remarks>
        /// When the service is disposed of, it will check to make sure the finishing entry should
        /// log and will write it to the log service supplied.
        /// </remarks>
        /// <param name="service">The service that created this scope.</param>
        /// <param name="startEntry">The log entry to start with.</param>
        /// <param name="finishEntry">The log entry to finish with.</param>
        public LogScope(ILoggerService service, LogEntry startEntry, LogEntry finishEntry) 
            : base(service, startEntry, finishEntry)
        {
        }
    }
}
