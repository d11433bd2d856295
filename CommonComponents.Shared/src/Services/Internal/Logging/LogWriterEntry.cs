using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CommonComponents.Shared.Services.Internal.Logging
{
    /// <summary>
    /// One log record handed to an <see cref="ILogWriter"/>.
    /// </summary>
    [Serializable]
    public class LogWriterEntry
    {
        public LogWriterEntry(int level, int eventId, TraceEventType severity, int priority,
            string title, string message, IDictionary<string, object> properties)
        {
            Level = level;
            EventId = eventId;
            Severity = severity;
            Priority = priority;
            Title = title;
            Message = message;
            Properties = properties ?? new Dictionary<string, object>();
            Timestamp = DateTime.Now;
        }

        public int Level { get; private set; }
        public int EventId { get; private set; }
        public TraceEventType Severity { get; private set; }
        public int Priority { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }
        public IDictionary<string, object> Properties { get; private set; }

        /// <summary>
        /// Set by the writer; entries of one scope carry the id of the scope's enter entry in BeginId.
        /// </summary>
        public long OrderedId { get; set; }
        public long BeginId { get; set; }
        public DateTime Timestamp { get; set; }
        public string MethodName { get; set; }
        public TimeSpan ElapsedTime { get; set; }
        public string ErrorMessages { get; set; }
    }
}
