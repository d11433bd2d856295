/*
 * Mutable struct grouping a log entry template, begin and end messages, and a method name.
 */
using CommonComponents.Instrumentation;

namespace GARVANEX.EventNotifications
{
    internal struct InstrumentationContext
    {
        internal LogEntryTemplate EventTemplate;
        internal string BeginMessage;
        internal string EndMessage;
        internal string MethodName;
    }
}
