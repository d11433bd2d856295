using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using CommonComponents.Shared.Properties;

namespace CommonComponents.Shared.Services.Internal.Logging
{
    /// <summary>
    /// <see cref="LogSource"/> is used to log trace messages for <see cref="LogWriter"/>.
    /// The <see cref="Level"/> property controls which trace messages are sent to the listeners.
    /// The <see cref="Listeners"/> property controls that listeners the trace messages 
    /// are written to.
    /// </summary>
    internal class LogSource : IDisposable
    {
        /// <summary>
        /// Default flushing behavior..
        /// </summary>
        public const bool DefaultAutoFlushProperty = true;

        int level;

        string name;

        List<TraceListener> traceListeners;

        bool autoFlush = DefaultAutoFlushProperty;

        /// <summary>
        /// Initializes a new instance of <see cref="LogSource"/> class.
        /// </summary>
        public LogSource(string name, IEnumerable<TraceListener> traceListeners, int level)
        {
            this.name = name;
            // Copies the sequence into a new list, so later changes to the caller's collection are
            // not seen. A null sequence throws ArgumentNullException.
            this.traceListeners = new List<TraceListener>(traceListeners);
            this.level = level;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LogSource"/> class.
        /// </summary>
        public LogSource(string name, IEnumerable<TraceListener> traceListeners, int level, bool autoFlush)
        {
            this.name = name;
            this.traceListeners = new List<TraceListener>(traceListeners);
            this.level = level;
            this.autoFlush = autoFlush;
        }

        /// <summary>
        /// Name of the trace source.
        /// </summary>
        /// <value><see cref="string"/> containing name.</value>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Gets the collection of <see cref="TraceListener"/>s attached to the source.
        /// </summary>
        /// <value>A list of <see cref="TraceListener"/>s.</value>
        public List<TraceListener> Listeners
        {
            get { return this.traceListeners; }
        }

        /// <summary>
        /// Gets the level at which this source filters messages.
        /// </summary>
        /// <value><see cref="Int32"/>.</value>
        public int Level
        {
            get { return this.level; }
        }

        /// <summary>
        /// Gets or sets whether to automatically flush the trace source
        /// when a message is written.
        /// </summary>
        /// <value><see cref="bool"/> </value>
        public bool AutoFlush
        {
            get { return this.autoFlush; }
            set { this.autoFlush = value; }
        }

        /// <summary>
        /// Emits the specified error message.
        /// </summary>
        /// <param name="logEntry">The log message.</param>
        public void TraceData(LogWriterEntry logEntry)
        {
            // Repeats the check made by LogWriter.ProcessLog, so this method can also be called
            // directly.
            if (!this.ShouldTrace(logEntry))
            {
                return;
            }

            // Creates one TraceEventCache shared by all listeners for this entry, so every
            // listener sees the same timestamp and thread data.
            this.TraceData(new TraceEventCache(), this.Name, logEntry.Severity, logEntry.EventId, logEntry);
        }

        void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int eventId, object data)
        {
            foreach (TraceListener listener in this.Listeners)
            {
                try
                {
                    // Listeners that are not thread-safe are serialized by locking on the listener
                    // object itself. Any other code locking that object contends with this lock.
                    if (!listener.IsThreadSafe)
                    {
                        Monitor.Enter(listener);
                    }
                    listener.TraceData(eventCache, source, eventType, eventId, data);
                    // With the default AutoFlush of true, each entry is flushed immediately, at
                    // the cost of a flush per write.
                    if (this.AutoFlush)
                    {
                        listener.Flush();
                    }
                }
                finally
                {
                    // IsThreadSafe is read again here. If its value changed between the enter and
                    // the exit, the lock would be left held or Exit would throw
                    // SynchronizationLockException.
                    if (!listener.IsThreadSafe)
                    {
                        Monitor.Exit(listener);
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// <para>Performs the tasks associated with freeing, releasing, or resetting unmanaged resources.</para>
        /// </summary>
        public void Dispose()
        {
            foreach (TraceListener listener in this.traceListeners)
            {
                listener.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Checks to see whether the message should be logged or not.
        /// </summary>
        /// <param name="log">Log message to check.</param>
        /// <returns>True if we should log; false otherwise.</returns>
        public bool ShouldTrace(LogWriterEntry log)
        {
            // Passes entries whose level is at most this source's level. A source at level 4
            // passes all valid levels and a source at level 1 passes only level 1.
            return this.level >= log.Level;
        }
    }
}
