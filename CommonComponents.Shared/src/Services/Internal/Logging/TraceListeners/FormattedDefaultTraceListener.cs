/*
 * Routes trace data through the debugger-output listener, turning log entries into formatted text
 * and leaving any other data to the base class's default handling.
 */
using System.Diagnostics;
using CommonComponents.Shared.Services.Internal.Logging.Formatters;

namespace CommonComponents.Shared.Services.Internal.Logging.TraceListeners
{
    /// <summary>
    /// Writes log entries to the debugger output as text made by a <see cref="TextFormatter"/>.
    /// </summary>
    public class FormattedDefaultTraceListener : DefaultTraceListener
    {
        private readonly TextFormatter formatter;

        public FormattedDefaultTraceListener(TextFormatter formatter)
        {
            this.formatter = formatter;
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // Only LogWriterEntry objects reach the formatter; the formatted text goes out as a
            // single WriteLine call.
            LogWriterEntry entry = data as LogWriterEntry;
            if (entry == null)
                base.TraceData(eventCache, source, eventType, id, data);
            else
                WriteLine(formatter.Format(entry));
        }
    }
}
