/*
 * Fans a log entry out to the sinks chosen for the configured instrumentation level. The entry is
 * formatted to text once, and every listener then receives that text along with the entry's level,
 * subsystem id, severity and event id. At the Standard level only the event log listener is built;
 * any other level adds the trace listener as well.
 */
using System;
using GARVANEX.Instrumentation.Shared;

namespace CommonComponents.Instrumentation.Library
{
    internal class Writer
    {
        private string _sourceName;
        private InstrumentationLevel _systemLevel;
        private Listener[] _listeners;
        
        public Writer(string sourceName, InstrumentationLevel level)
        {
            if(string.IsNullOrEmpty(sourceName.Trim()))
            {
                throw new ArgumentException();
            }

            _sourceName = sourceName;
            _systemLevel = level;
            // Must come after both fields are assigned, because CreateListeners reads the source
            // name and the level.
            _listeners = CreateListeners();
        }

        public void Write(LogEntry logEntry)
        {
            //1. сформировать строку для вывода
            //2. вывести в объекты
            
            //преобразовать само сообщение
            string message = Formater.LogEntryToTxt(logEntry);
            foreach (Listener listener in _listeners)
            {
                // The entry must be a LogEntryTemplate at runtime, or this cast throws
                // InvalidCastException.
                listener.WriteToLog(logEntry.Level, ((LogEntryTemplate)logEntry).SubsystemId, message, logEntry.Severity, logEntry.EventId);
            }
            
        }

        /// <summary>
        /// The set of listeners is fixed at construction, so changing the level later has no effect
        /// on an existing Writer.
        /// </summary>
        private Listener[] CreateListeners()
        {
            if (_systemLevel == InstrumentationLevel.Standard)
            {
                return new Listener[]{new EventLogListener(_sourceName)};
            }
            
            return new Listener[]{new EventLogListener(_sourceName)
                ,new TraceListener(_sourceName)};
        }
    }
}
