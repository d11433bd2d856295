/*
 * Abstract base for log sinks. It holds the source name checked in the constructor and declares
 * WriteToLog, which each subclass implements to deliver one already formatted message.
 */
using System;

namespace CommonComponents.Instrumentation.Library
{
    internal abstract class Listener
    {
        #region Protected fields

        protected string _sourceName;
        
        #endregion

        #region Public methods

        public abstract void WriteToLog(InstrumentationLevel level, short subsystemId, string message,
                                        System.Diagnostics.TraceEventType traceEventType, int eventID);

        #endregion
        
        #region Constructor and Destructor
        
        protected Listener(string sourceName)
        {
            // An empty or whitespace-only name is rejected, but the untrimmed name is the one
            // stored.
            if (string.IsNullOrEmpty(sourceName.Trim()))
            {
                throw new ArgumentException();
            }

            _sourceName = sourceName;
        }
        
        #endregion
    }
}
