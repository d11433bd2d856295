/*
 * A mutable log record, seeded from a LogEntryTemplate or from a subsystem, title and message. It
 * adds setters over the template's read-only values. It also carries the ordering, timing, source
 * and exception details that the log scope classes fill in as they write it. The scopes stamp
 * TimeStamp and ElapsedTime on each write and take OrderedID from the logger. They link entries
 * through ElapsedFromID and BeginID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CommonComponents.Instrumentation {
    [Serializable]
    public sealed class LogEntry : LogEntryTemplate {

        /// <summary>
        /// Stays MinValue until set; the scopes set it to DateTime.Now just before writing.
        /// </summary>
        private DateTime _timeStamp = DateTime.MinValue;
        /// <summary>
        /// Zero means not yet assigned; LogScope1State.WriteLogEntry copies the logger's ID in only
        /// while this is still zero.
        /// </summary>
        private long _orderedID;
        /// <summary>
        /// LogScope2State sets this on the finish entry to the start entry's OrderedID.
        /// </summary>
        private long _beginID = 0;
        private string _methodName = String.Empty;
        private int _line = 0;
        private TimeSpan _elapsedTime;
        /// <summary>
        /// Starts as null, unlike method and component names, which start empty.
        /// </summary>
        private string _hostName;
        private string _componentName = String.Empty;
        /// <summary>
        /// LogScope2State sets this on every entry it writes to the start entry's OrderedID.
        /// </summary>
        private long _elapsedFromID = 0;
        private LogExceptionInfo _exceptionInfo = null;
        private IDictionary<string, string> _extendedProperties;

        /// <summary>
        /// A sentinel of minus one tick; nothing in this class assigns it, so a new entry's
        /// ElapsedTime starts at zero.
        /// </summary>
        public static readonly TimeSpan UninitializedElapsedTime = TimeSpan.FromTicks(-1);

        public LogEntry(LogEntryTemplate template) : this(template, null) { }

        /// <summary>
        /// The base copy takes only the eight template fields; method name, line, host, component
        /// and timing fields of a LogEntry passed as the template are not carried over, which is
        /// why LogScope2State copies some of them by hand.
        /// </summary>
        public LogEntry(LogEntryTemplate template, IEnumerable<KeyValuePair<string, string>> extendedProperties)
            : base(template) {
            _extendedProperties = new Dictionary<string, string>();
            AppendExtendedProperties(extendedProperties);
        }

        public LogEntry(short subsystemId, string title, string message)
            : this(subsystemId, title, message, null) { }

        /// <summary>
        /// Implicitly uses the protected base constructor, so the remaining template values keep
        /// their defaults: event ID 0, priority 0, severity Information, level Debug and an empty
        /// context.
        /// </summary>
        public LogEntry(short subsystemId, string title, string message, IEnumerable<KeyValuePair<string, string>> extendedProperties) {
            _subsystemId = subsystemId;
            _title = title;
            _message = message;
            _extendedProperties = new Dictionary<string, string>();
            AppendExtendedProperties(extendedProperties);
        }

        // appends an enumerable collection of key/value pairs to extended properties dictionary 
        private void AppendExtendedProperties(IEnumerable<KeyValuePair<string, string>> extendedProperties) {
            // A null sequence leaves the dictionary empty; a key that repeats throws
            // ArgumentException from Add and fails the constructor.
            if (extendedProperties != null) {
                foreach (KeyValuePair<string, string> kvp in extendedProperties) {
                    _extendedProperties.Add(kvp);
                }
            }
        }

        #region Properties

        /// <summary>
        /// Returns the live dictionary, so callers add properties to this entry directly.
        /// </summary>
        public IDictionary<string, string> ExtendedProperties {
            get { return _extendedProperties; }
        }

        /// <summary>
        /// Hides the base read-only property; both read the same field, but through a
        /// LogEntryTemplate reference it cannot be set.
        /// </summary>
        public new InstrumentationLevel Level {
            get { return _level; }
            set { _level = value; }
        }

        public new int EventId {
            get { return _eventId; }
            set { _eventId = value; }
        }

        public new string Context {
            get { return _context; }
            set { _context = value; }
        }

        public LogExceptionInfo ExceptionInfo {
            get { return _exceptionInfo; }
            set { _exceptionInfo = value; }
        }

        public new string Message {
            get { return _message; }
            set { _message = value; }
        }

        public new int Priority {
            get { return _priority; }
            set { _priority = value; }
        }

        public new TraceEventType Severity {
            get { return _severity; }
            set { _severity = value; }
        }

        public new string Title {
            get { return _title; }
            set { _title = value; }
        }

        public DateTime TimeStamp {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        public long OrderedID {
            get { return _orderedID; }
            set { _orderedID = value; }
        }

        public long BeginID {
            get { return _beginID; }
            set { _beginID = value; }
        }

        public string MethodName {
            get { return _methodName; }
            set { _methodName = value; }
        }

        public int Line {
            get { return _line; }
            set { _line = value; }
        }

        public TimeSpan ElapsedTime {
            get { return _elapsedTime; }
            set { _elapsedTime = value; }
        }

        public string HostName {
            get { return _hostName; }
            set { _hostName = value; }
        }

        public string ComponentName {
            get { return _componentName; }
            set { _componentName = value; }
        }

        public long ElapsedFromID {
            get { return _elapsedFromID; }
            set { _elapsedFromID = value; }
        }

        #endregion

    }
}
