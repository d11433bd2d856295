/*
 * Sends trace output to one event log on the local machine. Trace data becomes one entry per call,
 * with an entry type mapped from the event type, and plain Write and WriteLine calls each add a
 * separate entry.
 */
using System.Diagnostics;
using CommonComponents.Shared.Services.Internal.Logging.Formatters;

namespace CommonComponents.Shared.Services.Internal.Logging.TraceListeners
{
    /// <summary>
    /// Writes log entries to an event log as text made by a <see cref="TextFormatter"/>, with the
    /// entry's event id and an entry type taken from its severity.
    /// </summary>
    public class FormattedEventLogTraceListener : TraceListener
    {
        private readonly EventLog eventLog;
        private readonly TextFormatter formatter;

        public FormattedEventLogTraceListener(string source, string logName, TextFormatter formatter)
        {
            // "." names the local machine.
            this.eventLog = new EventLog(logName, ".", source);
            this.formatter = formatter;
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            LogWriterEntry entry = data as LogWriterEntry;
            // Log entries are formatted; other data uses its ToString, and null data gives an
            // empty message.
            string message = entry == null ? (data == null ? string.Empty : data.ToString()) : formatter.Format(entry);
            eventLog.WriteEntry(message, ToEntryType(eventType), id);
        }

        public override void Write(string message)
        {
            eventLog.WriteEntry(message);
        }

        public override void WriteLine(string message)
        {
            eventLog.WriteEntry(message);
        }

        /// <summary>
        /// TraceEventType values grow as severity falls, so Critical and Error both map to Error,
        /// Warning maps to Warning, and Information, Verbose and the activity types map to
        /// Information.
        /// </summary>
        private static EventLogEntryType ToEntryType(TraceEventType eventType)
        {
            if (eventType <= TraceEventType.Error)
                return EventLogEntryType.Error;
            return eventType == TraceEventType.Warning ? EventLogEntryType.Warning : EventLogEntryType.Information;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                eventLog.Dispose();
            base.Dispose(disposing);
        }
    }
}
