/*
 * Adds a start entry that is written, if the level allows, as the scope opens. Its OrderedID is
 * remembered and stamped as ElapsedFromID on every later entry and as BeginID on the finish entry,
 * so readers can tie those entries back to the start. The finish entry defaults to a copy of the
 * start entry.
 */
using System;

namespace CommonComponents.Instrumentation {
    public class LogScope2State : LogScope1State {
        protected LogEntry _startEntry;
        protected long _startEntryOrderID;
        
        protected LogScope2State() { }

        public LogScope2State(ILoggerService service, LogEntry startEntry)
            : this(service, startEntry, null) { }

        /// <summary>
        /// Chains to the protected constructor instead of the base public one, because that one
        /// would call the overridden WriteStartEntry before _startEntry is set.
        /// </summary>
        public LogScope2State(ILoggerService service, LogEntry startEntry, LogEntry finishEntry)
            : this() {
            if (service == null)
                throw new ArgumentNullException("service");
            if (startEntry == null)
                throw new ArgumentNullException("startEntry");

            _startEntry = startEntry;
            // The template copy does not carry method, line, host or component, so those four are
            // copied here; message, title and the other template values come from the start entry.
            _finishEntry = finishEntry != null
                ? finishEntry
                : new LogEntry(startEntry) { MethodName = startEntry.MethodName, Line = startEntry.Line, HostName = startEntry.HostName, ComponentName = startEntry.ComponentName};
            WriteStartEntry(service);
        }

        public LogEntry StartEntry {
            get { return _startEntry; }
        }

        public override void Write(LogEntry logEntry) {
            if (_service != null && _service.ShouldLog(logEntry)) {
                logEntry.ElapsedFromID = _startEntryOrderID;
                logEntry.TimeStamp = DateTime.Now;
                logEntry.ElapsedTime = Elapsed;
                WriteLogEntry(_service, logEntry);
            }
        }

        protected override void WriteStartEntry(ILoggerService service) {
            base.WriteStartEntry(service);
            if (service.ShouldLog(_startEntry))
                WriteLogEntry(service, _startEntry);
            // If the start entry was filtered out, its OrderedID keeps whatever it held before,
            // normally 0, and later entries get 0 as ElapsedFromID.
            _startEntryOrderID = _startEntry.OrderedID;
        }

        protected override void WriteFinishEntry() {
            Stop();
            // Uses the start entry's current OrderedID rather than the saved copy; both match
            // unless the start entry was changed afterwards.
            _finishEntry.BeginID = StartEntry.OrderedID;
            Write(_finishEntry);
            _service = null;
        }
    }
}
