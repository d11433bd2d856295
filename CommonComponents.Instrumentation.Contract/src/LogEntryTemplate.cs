/*
 * Holds the fixed part of a log entry: subsystem, event ID, severity, level, title, message,
 * context and priority. These values are read-only from outside, so one template can seed many
 * LogEntry objects. Subclasses reach the protected fields to add setters. The public constructors
 * chain from shorter to longer, each filling the next default, and all end in the eight-argument
 * one.
 */
using System;
using System.Diagnostics;

namespace CommonComponents.Instrumentation {
    [Serializable]
    public class LogEntryTemplate {
        protected short _subsystemId;
        protected int _eventId;
        protected int _priority = 0;
        protected string _context = String.Empty;
        protected string _message = String.Empty;
        protected TraceEventType _severity = TraceEventType.Information;
        protected InstrumentationLevel _level = InstrumentationLevel.Debug;
        protected string _title = String.Empty;

        /// <summary>
        /// Leaves every field at its initializer value; LogEntry's subsystem, title and message
        /// constructor ends up here.
        /// </summary>
        protected LogEntryTemplate() { }

        /// <summary>
        /// Copies all eight fields by value or string reference; a null template throws
        /// NullReferenceException.
        /// </summary>
        public LogEntryTemplate(LogEntryTemplate template) {
            _context = template._context;
            _eventId = template._eventId;
            _level = template._level;
            _message = template._message;
            _priority = template._priority;
            _severity = template._severity;
            _subsystemId = template._subsystemId;
            _title = template._title;
        }

        public LogEntryTemplate(short subsystemId, int eventId)
            : this(subsystemId, eventId, TraceEventType.Information) {
        }

        public LogEntryTemplate(short subsystemId, int eventId, TraceEventType severity)
            : this(subsystemId, eventId, severity, InstrumentationLevel.Debug) {
        }

        /// <summary>
        /// Field initializers run first, then the chained constructor overwrites them, so this
        /// overload and the next one store title and message as null, not empty, and both store a
        /// null context.
        /// </summary>
        public LogEntryTemplate(
            short subsystemId,
            int eventId,
            TraceEventType severity,
            InstrumentationLevel level)
            : this(subsystemId, eventId, severity, level, null, null) {
        }

        public LogEntryTemplate(
            short subsystemId,
            int eventId,
            TraceEventType severity,
            InstrumentationLevel level,
            string title,
            string message)
            : this(subsystemId, eventId, severity, level, title, message, null, 0) {
        }

        /// <summary>
        /// The constructor every other value-taking overload ends in; it stores each argument as
        /// given, nulls included.
        /// </summary>
        public LogEntryTemplate(
            short subsystemId,
            int eventId,
            TraceEventType severity,
            InstrumentationLevel level,
            string title,
            string message,
            string context,
            int priority) {
            this._subsystemId = subsystemId;
            this._eventId = eventId;
            this._severity = severity;
            this._level = level;
            this._title = title;
            this._message = message;
            this._context = context;
            this._priority = priority;
        }

        public InstrumentationLevel Level {
            get { return _level; }
        }

        public short SubsystemId {
            get { return _subsystemId; }
        }

        public int EventId {
            get { return _eventId; }
        }

        public string Context {
            get { return _context; }
        }

        public string Message {
            get { return _message; }
        }

        public int Priority {
            get { return _priority; }
        }

        public TraceEventType Severity {
            get { return _severity; }
        }

        public string Title {
            get { return _title; }
        }
    }
}
