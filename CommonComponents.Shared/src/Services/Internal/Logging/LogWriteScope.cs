using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CommonComponents.Shared.Services.Internal.Logging
{
    /// <summary>
    /// Writes the enter event of a <see cref="LogWriteScopeInfo"/> when made, the exit event on
    /// <see cref="Complete"/>, and the fault event when disposed without being completed.
    /// Nothing is written when the writer does not take the scope's level.
    /// </summary>
    public sealed class LogWriteScope : IDisposable
    {
        private readonly ILogWriter logWriter;
        private readonly LogWriteScopeInfo info;
        private readonly IDictionary<string, object> properties;
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();
        private readonly bool shouldWrite;
        private long beginId;
        private LogWriterEntry completeLogEntry;
        private bool finished;

        public LogWriteScope(ILogWriter logWriter, LogWriteScopeInfo info)
            : this(logWriter, info, null)
        {
        }

        public LogWriteScope(ILogWriter logWriter, LogWriteScopeInfo info, IDictionary<string, object> properties)
        {
            if (logWriter == null)
                throw new ArgumentNullException("logWriter");
            if (info == null)
                throw new ArgumentNullException("info");
            this.logWriter = logWriter;
            this.info = info;
            this.properties = properties ?? new Dictionary<string, object>();
            shouldWrite = logWriter.ShouldWrite(info.EventsLevel);
            if (!shouldWrite)
                return;
            LogWriterEntry enter = CreateEntry(info.EnterEventId, info.EventSeverity, info.EnterEventTitle);
            long id = logWriter.Write(enter);
            beginId = id >= 0 ? id : enter.OrderedId;
            completeLogEntry = CreateEntry(info.ExitEventId, info.EventSeverity, info.ExitEventTitle);
        }

        public bool ShouldWrite
        {
            get { return shouldWrite; }
        }

        /// <summary>
        /// The exit entry that <see cref="Complete"/> writes; callers may add properties to it first.
        /// Null when the scope does not write.
        /// </summary>
        public LogWriterEntry CompleteLogEntry
        {
            get { return completeLogEntry; }
        }

        /// <summary>
        /// Writes an entry inside the scope.
        /// </summary>
        public long Write(LogWriterEntry entry)
        {
            if (entry == null)
                throw new ArgumentNullException("entry");
            entry.BeginId = beginId;
            entry.ElapsedTime = stopwatch.Elapsed;
            return logWriter.Write(entry);
        }

        public void Complete()
        {
            if (finished)
                return;
            finished = true;
            if (shouldWrite)
                Write(completeLogEntry);
        }

        public void Dispose()
        {
            if (finished)
                return;
            finished = true;
            if (shouldWrite)
                Write(CreateEntry(info.FaultEventId, info.FaultEventSeverity, info.FaultEventTitle));
        }

        private LogWriterEntry CreateEntry(int eventId, TraceEventType severity, string title)
        {
            return new LogWriterEntry(info.EventsLevel, eventId, severity, info.EventsPriority,
                title, info.EventsMessage, new Dictionary<string, object>(properties));
        }
    }
}
