/*
 * Writes log messages to the Windows event log under the listener's source name. Entries whose
 * level compares above Standard are dropped, and trace event types are mapped onto the event log's
 * entry types.
 */
using System.Diagnostics;

namespace CommonComponents.Instrumentation.Library
{
    internal class EventLogListener : Listener
    {
        private const InstrumentationLevel maxLevelToWrite = InstrumentationLevel.Standard;

        public EventLogListener(string sourceName)
            : base(sourceName)
        {
        }

        public override void WriteToLog(InstrumentationLevel level, short subsystemId, string message, TraceEventType traceEventType, int eventID)
        {
            // Comparison relies on the numeric order of InstrumentationLevel: anything that
            // compares greater than Standard is skipped silently.
            if (level > maxLevelToWrite)
            {
                return;
            }
            // The subsystem id is passed as the event log category argument.
            EventLog.WriteEntry(_sourceName, message, Convert(traceEventType), eventID, subsystemId);

        }

        /// <summary>
        /// Critical and Error both become Error, and Warning stays Warning; every other type
        /// (Information, Verbose, Start, Stop and so on) is reported as Information.
        /// </summary>
        private EventLogEntryType Convert(TraceEventType traceEventType)
        {
            switch (traceEventType)
            {
                case TraceEventType.Critical:
                case TraceEventType.Error:
                    {
                        return EventLogEntryType.Error;
                    }
                case TraceEventType.Warning:
                    {
                        return EventLogEntryType.Warning;
                    }
                default:
                    {
                        return EventLogEntryType.Information;
                    }
            }
        }
    }
}
