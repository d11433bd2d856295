/*
 * Sends log messages to a System.Diagnostics TraceSource named after the source. Each message is
 * framed between separator lines and stamped with this listener's own event id, which cycles from
 * 1 to 65535 and ignores the caller's event id.
 */
using System.Diagnostics;

namespace CommonComponents.Instrumentation.Library
{
    internal class TraceListener : Listener
    {
        private const string messageSeparator = "----------------------------------------------------------";
        private TraceSource _ts;
        private int _eventID;
        private object _lockObj = new object();

        public TraceListener(string sourceName) : base(sourceName)
        {
            // The switch is set to pass every level, so the TraceSource forwards all event types
            // to whatever listeners are attached to it.
            SourceSwitch sourceSwitch =  new SourceSwitch(string.Format("sourceSwitch{0}", _sourceName.Trim()), "Verbose");
            sourceSwitch.Level = SourceLevels.All;

            _ts = new TraceSource(_sourceName);
            _ts.Switch = sourceSwitch;
        }
        
        public override void WriteToLog(InstrumentationLevel level, short subsystemId, string message, 
                                        TraceEventType traceEventType, int eventID)
        {       
            int transparentEventId;

            // The lock makes the read-reset-increment of the counter atomic, so concurrent writers
            // get distinct ids.
            lock( _lockObj )
            {
                // Wraparound: once the counter reaches 65535 it is reset to 0 and incremented, so
                // the next id is 1 again.
                if (_eventID >= ushort.MaxValue || _eventID < 0)
                {
                    _eventID = 0;
                }
                _eventID++;
                transparentEventId = _eventID;
            }

            _ts.TraceEvent(traceEventType, transparentEventId, string.Format("\n{0}\n{1}\n{0}\n", messageSeparator, message));
        }
    }
}
