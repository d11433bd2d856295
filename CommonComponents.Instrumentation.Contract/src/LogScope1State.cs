/*
 * A stopwatch that times a scope and writes a single finish entry when disposed. The public
 * constructor checks its arguments, stores the service and starts the clock. Dispose stops the
 * clock, stamps the finish entry with the current time and elapsed time, and writes it if the
 * logger's level allows. It then clears the service, so any later Write does nothing. Subclasses
 * override WriteStartEntry and WriteFinishEntry to add more entries.
 */
using System;
using System.Diagnostics;

namespace CommonComponents.Instrumentation {
    public class LogScope1State : Stopwatch, IDisposable {
        protected ILoggerService _service;
        protected LogEntry _finishEntry;
        private bool _disposed = false;
        
        /// <summary>
        /// Leaves the service null, so a subclass using it must call WriteStartEntry itself once
        /// its own fields are ready.
        /// </summary>
        protected LogScope1State() { }

        public LogScope1State(ILoggerService service, LogEntry finishEntry) {
            if (service == null)
                throw new ArgumentNullException("service");
            if (finishEntry == null)
                throw new ArgumentNullException("finishEntry");
            _finishEntry = finishEntry;
            WriteStartEntry(service);
        }

        public virtual LogEntry FinishEntry {
            get { return _finishEntry; }
        }

        public bool ShouldLog {
            get { return _service != null && _service.ShouldLog(_finishEntry); }
        }

        public virtual void Write(LogEntry logEntry) {
            if (_service != null && _service.ShouldLog(logEntry)) {
                logEntry.TimeStamp = DateTime.Now;
                logEntry.ElapsedTime = Elapsed;
                WriteLogEntry(_service, logEntry);
            }
        }

        protected void WriteLogEntry(ILoggerService service, LogEntry logEntry) {
            long orderedID;
            service.Write(logEntry, out orderedID);
            // Keeps an ID the entry already had, for example one reused across writes, and takes
            // the logger's ID only when none was set.
            if (logEntry.OrderedID == 0)
                logEntry.OrderedID = orderedID;
        }

        protected virtual void WriteStartEntry(ILoggerService service) {
            _service = service;
            Start();
        }

        protected virtual void WriteFinishEntry() {
            Stop();
            Write(_finishEntry);
            _service = null;
        }

        public void Dispose() {
            // A second Dispose does nothing, so the finish entry is written at most once.
            if (_disposed) return;
            WriteFinishEntry();
            _disposed = true;
        }
    }
}
