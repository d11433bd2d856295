/*
 * Wraps a host logger and passes every call of the UC logger interface straight to it. When the
 * constructor gets a null host logger, a nested no-op logger takes its place. That logger reports
 * instrumentation as off, refuses every entry, drops writes and returns no exception info, so
 * callers never need a null check.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Instrumentation;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// Logger service for UC.
    /// It fits a host services if him not null.
    /// In backward.
    /// </summary>
    internal class UcLoggerInternalService : IUcLoggerInternalService
    {
        /// <summary>
        /// Never null after construction: it holds either the host logger or the no-op logger, so
        /// the forwarding members read it without checks.
        /// </summary>
        ILoggerService hostLoggerService;

        internal UcLoggerInternalService(ILoggerService hostLoggerService)
        {
            this.hostLoggerService = hostLoggerService ?? new NullLoggerService();
        }

        #region IUcLoggerService

        public bool InstrumentationEnabled
        {
            get { return this.hostLoggerService.InstrumentationEnabled; }
        }

        public InstrumentationLevel Level
        {
            get { return this.hostLoggerService.Level; }
        }

        public bool ShouldLog(InstrumentationLevel logEntryLevel)
        {
            return this.hostLoggerService.ShouldLog(logEntryLevel);
        }

        public bool ShouldLog(LogEntry logEntry)
        {
            return this.hostLoggerService.ShouldLog(logEntry);
        }

        public void Write(LogEntry logEntry)
        {
            this.hostLoggerService.Write(logEntry);
        }

        public void Write(LogEntry logEntry, out long orderedID)
        {
            this.hostLoggerService.Write(logEntry, out orderedID);
        }

        public KeyValuePair<string, string> Format(string extendedPropertyName, object value)
        {
            return this.hostLoggerService.Format(extendedPropertyName, value);
        }

        public LogExceptionInfo Format(Exception ex, Exception wrappedEx, bool handled)
        {
            return this.hostLoggerService.Format(ex, wrappedEx, handled);
        }

        /// <summary>
        /// Because ShouldLog answers false for any level or entry, callers that check before
        /// logging never build entries for this logger.
        /// </summary>
        class NullLoggerService : ILoggerService
        {
            #region ILoggerService Members

            public bool InstrumentationEnabled
            {
                get { return false; }
            }

            public InstrumentationLevel Level
            {
                get { return InstrumentationLevel.Off; }
            }

            public bool ShouldLog(InstrumentationLevel logEntryLevel)
            {
                return false;
            }

            public bool ShouldLog(LogEntry logEntry)
            {
                return false;
            }

            public void Write(LogEntry logEntry)
            {
                //NOTHINK
            }

            public void Write(LogEntry logEntry, out long orderedID)
            {
                // The out parameter must be assigned, so dropped writes report an order id of
                // zero.
                orderedID = 0;
                //NOTHINK
            }

            public KeyValuePair<string, string> Format(string extendedPropertyName, object value)
            {
                // A null value becomes the text <NULL>; for example, name "Count" with value 5
                // gives the pair (Count, "5").
                return new KeyValuePair<string, string>(extendedPropertyName, value != null ? value.ToString() : "<NULL>");
            }

            public LogExceptionInfo Format(Exception ex, Exception wrappedEx, bool handled)
            {
                // Returns null instead of exception info, so callers on this path get no formatted
                // exception.
                return null;
            }


            #endregion
        }
        #endregion
    }
}
