using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using CommonComponents.Shared.Services.Internal.Logging.Formatters;
using CommonComponents.Shared.Services.Internal.Logging.TraceListeners;
using CommonComponents.Shared.Services.Internal.Logging.Tracers;
using CommonComponents.Shared.Properties;

namespace CommonComponents.Shared.Services.Internal.Logging
{
    /// <summary>    
    /// This is the main class in Logging. It implements the ILogWriter interface which applications
    /// will use to log messages to the log destination.
    /// </summary>
    public sealed class LogWriter : MarshalByRefObject, ILogWriter
    {
        int instrumentationLevel;

        IList<LogSource> traceSources;

        long orderedId;

        /// <summary>
        /// Initialize a new instance of the <see cref="LogWriter"/> class
        /// with an instrumentation level equal to 1.
        /// </summary>
        public LogWriter()
            : this(1)
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="LogWriter"/> class
        /// with the specified instrumentation level (1 to 4).
        /// </summary>
        public LogWriter(int instrumentationLevel)
        {
            // Only the values 1 to 4 are accepted. Higher levels are more verbose, since entries
            // pass when their level is at most this value.
            if (instrumentationLevel != 1
                && instrumentationLevel != 2
                && instrumentationLevel != 3
                && instrumentationLevel != 4)
            {
                // The parameter name passed here is "instrumentLevel", not "instrumentationLevel".
                throw new ArgumentOutOfRangeException("instrumentLevel");
            }

            this.instrumentationLevel = instrumentationLevel;

            var debugListeners = 
                new TraceListener[]
                {
                    new FormattedDefaultTraceListener(
                    new TextFormatter(Resources.TextFormat_Debug))
                };
            var normalListeners = 
                new TraceListener[]
                {
                    new FormattedEventLogTraceListener(
                        "GenericHost",
                        "Application",
                        new TextFormatter(Resources.TextFormat_Default))
                };
            // The debug source passes levels up to 4 and the event log source passes only level 1.
            // With an instrumentation level of 3, a level 2 entry goes to the debugger only.
            this.traceSources =
                new List<LogSource>(
                    new LogSource[]
                    {
                        new LogSource("GH Debug", debugListeners, 4),
                        new LogSource("GH Normal", normalListeners, 1)
                    });
        }

        /// <summary>
        /// Checks to see whether the passed log level will be logged.
        /// </summary>
        /// <param name="level">The level to compare to the instrumentation level.</param>
        /// <returns>True if you should log it</returns>
        public bool ShouldWrite(int level)
        {
            // Lower numbers are more important. Level 1 always passes because every valid
            // instrumentation level is at least 1.
            return level <= this.instrumentationLevel;
        }

        /// <summary>
        /// Write with log entry
        /// </summary>
        /// <param name="log">log entry</param>
        public long Write(LogWriterEntry log)
        {
            // The id is assigned before filtering, so ids form a gap-free sequence over all
            // writes, including entries that are dropped. Interlocked makes the numbering atomic
            // across threads.
            log.OrderedId = Interlocked.Increment(ref this.orderedId);

            if (!this.ShouldWrite(log.Level))
            {
                // Returns -1 whether the entry is written or dropped, so the result does not tell
                // callers which happened.
                return -1;
            }
            
            this.ProcessLog(log);
            
            return -1;
        }

        /// <summary/>
        public int Level
        {
            get { return instrumentationLevel; }
        }

        private void ProcessLog(LogWriterEntry log)
        {
            foreach (var traceSource in traceSources)
            {
                if (traceSource.ShouldTrace(log))
                {
                    traceSource.TraceData(log);
                }
            }
        }
    }
}
