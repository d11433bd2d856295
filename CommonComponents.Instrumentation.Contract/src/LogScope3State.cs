/*
 * A scope with two possible endings. _finishEntry starts as the fault entry, so disposing without
 * calling Complete writes the fault entry. Complete switches to the complete entry and writes it
 * at once, which also clears the service. The Dispose that follows then stops the clock again but
 * writes nothing.
 */
using System;

namespace CommonComponents.Instrumentation {
    public class LogScope3State : LogScope2State {
        private LogEntry _completeLogEntry;
        private LogEntry _faultLogEntry;

        /// <summary>
        /// Uses the protected base constructor so that no default finish entry is built and no
        /// start entry is written before all four entries are stored.
        /// </summary>
        public LogScope3State(ILoggerService service, LogEntry startEntry, LogEntry completeLogEntry, LogEntry faultLogEntry) : base() {
            if (service == null)
                throw new ArgumentNullException("service");
            if (startEntry == null)
                throw new ArgumentNullException("startEntry");
            if (completeLogEntry == null)
                throw new ArgumentNullException("completeLogEntry");
            if (faultLogEntry == null)
                throw new ArgumentNullException("faultLogEntry");

            _startEntry = startEntry;
            _finishEntry = faultLogEntry;
            _faultLogEntry = faultLogEntry;
            _completeLogEntry = completeLogEntry;
            WriteStartEntry(service);
        }

        public LogEntry CompleteLogEntry {
            get { return _completeLogEntry; }
        }

        public LogEntry FaultLogEntry {
            get { return _faultLogEntry; }
        }

        /// <summary>
        /// Always returns the complete entry, while the inherited ShouldLog tests _finishEntry,
        /// which stays the fault entry until Complete is called.
        /// </summary>
        public override LogEntry FinishEntry {
            get { return _completeLogEntry; }
        }

        /// <summary>
        /// A second call, or a call after Dispose, finds the service cleared and writes nothing.
        /// </summary>
        public void Complete() {
            _finishEntry = _completeLogEntry;
            base.WriteFinishEntry();
         }
    }
}
