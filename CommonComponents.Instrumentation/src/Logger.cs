using System;
using System.Diagnostics;
using CommonComponents.GenericHost;
using CommonComponents.Instrumentation.Contract;

namespace CommonComponents.Instrumentation
{
    /// <summary>
    /// Provides access to the configured LoggerService.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Resolves the logger service once when the class is first touched, so every static member
        /// below depends on the host being able to resolve it at that moment.
        /// </summary>
        static Logger()
        {
            ResetService();
        }

        /// <summary>
        /// Swaps the cached service for whatever the host now resolves; members read the field on
        /// each call, so the change applies to the next call.
        /// </summary>
        internal static void ResetService()
        {
            _loggerService = Host.Services.Resolve<ILoggerService>();
        }

        private static ILoggerService _loggerService;

        /// <summary>
        /// Accessor to the LoggerService.
        /// </summary>
        public static ILoggerService Service
        {
            get { return _loggerService; }
        }

        /// <summary>
        /// Returns a boolean value that indicates if instrumentation is turned off/on.
        /// </summary>
        /// <remarks>
        /// This property is a simple passthrough method to LoggerService.InstrumentationEnabled.
        /// </remarks>
        public static bool InstrumentationEnabled
        {
            get { return _loggerService.InstrumentationEnabled; }
        }

        /// <summary>
        /// Gets the level of instrumentation.
        /// </summary>
        /// <remarks>
        /// This property is a simple passthrough method to LoggerService.Level.
        /// </remarks>
        public static InstrumentationLevel Level
        {
            get { return _loggerService.Level; }
        }

        #region Methods
       
        /// <summary>
        /// Determines whether or not a message should be logged to the LoggerService
        /// </summary>
        /// <remarks>
        /// This property is a simple passthrough method to LoggerService.
        /// </remarks>
        public static bool ShouldLog(InstrumentationLevel logEntryLevel)
        {
            return _loggerService.ShouldLog(logEntryLevel);
        }

        /// <summary>
        /// Determines whether or not a LogEntry should be logged to the LoggerService
        /// </summary>
        /// <remarks>
        /// <para>This property is a simple passthrough method to LoggerService.</para>
        /// <para>It also checks the sampling percent to see if the log entry should be logged</para>
        /// </remarks>
        public static bool ShouldLog(LogEntry logEntry)
        {
            return _loggerService.ShouldLog(logEntry);
        }

        /// <summary>
        /// Returns a LogScope helper for a method for the period of time in the
        /// constructor until disposal.
        /// </summary>
        /// <param name="startEntry">The message and level to use for the start of the method scope.</param>
        public static LogScope BeginScope(LogEntry startEntry)
        {
            return new LogScope(_loggerService, startEntry);
        }

        /// <summary>
        /// Returns a LogScope helper for a method for the period of time in the
        /// supplied instance.
        /// </summary>
        /// <param name="startEntry">The message and level to use for the start of the method scope.</param>
        /// <param name="finishEntry">The message and level to use for the end of the method block.</param>
        public static LogScope BeginScope(LogEntry startEntry, LogEntry finishEntry)
        {
            return new LogScope(_loggerService, startEntry, finishEntry);
        }

        /// <summary>
        /// Writes a message to the LoggerService after checking that the service has an enabled provider
        /// that can handle logging an entry of the supplied level.
        /// </summary>
        /// <param name="logEntry"></param>
        public static void Write(LogEntry logEntry)
        {
            _loggerService.Write(logEntry);
        }

        /// <summary>
        /// Adds a host name property to the supplied log entry and returns the entry.
        /// </summary>
        public static LogEntry AddHostNameToEntry(LogEntry entry)
        {
            if (entry == null) { throw new ArgumentNullException("entry"); }
            entry.HostName = HostFriendlyNameProvider.NameOfCurrentHost;
            return entry;
        }

        /// <summary>
        /// Provides a delegate for the message being supplied to the add method.
        /// </summary>
        /// <remarks>
        /// Useful if you have many concatenations and statements that create the message.
        /// </remarks>
        public delegate string MessageFunc();
 
        /// <summary>
        /// Adds a message to the supplied log entry and returns the entry.
        /// </summary>
        /// <remarks>
        /// Writes out the message ONLY if the eventual LogEntry can be written.
        /// This note is important if you use string concatenations to call this message, as it can be a significant
        /// performance hit
        /// </remarks>
        public static LogEntry AddMessageToEntry(LogEntry entry, MessageFunc messageFunc)
        {
            return AddMessageToEntry(entry, messageFunc, true);
        }

        /// <summary>
        /// Adds a message to the supplied log entry and returns the entry.
        /// </summary>
        /// <remarks>
        /// Writes out the message ONLY when <paramref name="allowForLevel"/> is true, and if the eventual LogEntry can be written.
        /// This note is important if you use string concatenations to call this message, as it can be a significant
        /// performance hit
        /// </remarks>
        public static LogEntry AddMessageToEntry(LogEntry entry, MessageFunc messageFunc, bool allowForLevel)
        {
            if (entry == null) { throw new ArgumentNullException("entry"); }
            // A null delegate clears the message rather than throwing, so callers can pass one
            // unconditionally.
            if (messageFunc == null) { entry.Message = string.Empty; return entry; }
            // With level checking on, the delegate runs only when the entry would be logged, so
            // costly message building is skipped for filtered entries.
            if (allowForLevel)
            {
                entry.Message = ShouldLog(entry)? messageFunc() : string.Empty;
            }
            else
            {
                entry.Message = messageFunc();
            }
            return entry;
        }


        /// <summary>
        /// Adds the name of the method from where the log entry is written to improve traceability.
        /// </summary>
        public static LogEntry AddMethodNameToEntry(LogEntry logEntry)
        {
            return AddMethodNameToEntry(logEntry, true);
        }

        /// <summary>
        /// Adds the name of the method from where the log entry is written to improve traceability.
        /// </summary>
        /// <remarks>
        /// Only adds the message if <paramref name="allowForLevel"/> is true and the eventual log entry can be written to a logging target.
        /// </remarks>
        public static LogEntry AddMethodNameToEntry(LogEntry logEntry, bool allowForLevel)
        {
            if (logEntry == null) { throw new ArgumentNullException("logEntry"); }
            int line=0;

            if (allowForLevel)
            {
                // The method name is looked up only for levels whose numeric value is at least 3
                // and that pass ShouldLog, because walking the stack is costly.
                if (((int)logEntry.Level >= 3) && ShouldLog(logEntry))
                {
                    logEntry.MethodName = GetCallingMethodName(ref line);
                }
                else
                {
                    // don't get the calling method
                    logEntry.MethodName = string.Empty;
                }
            }
            else
            {
                logEntry.MethodName = GetCallingMethodName(ref line);
            }
            // Line is always written: it stays 0 when the method name was not looked up or no
            // caller frame was found.
            logEntry.Line = line;

            return logEntry;
        }

        /// <summary>
        /// Adds an extended property to the log entry and returns the log entry.
        /// </summary>
        public static LogEntry AddExtendedPropertyToEntry(LogEntry entry, string propertyName, string propertyValue)
        {
            if (entry == null){throw new ArgumentNullException("entry");}
            if (string.IsNullOrEmpty(propertyName)) {throw new ArgumentNullException("propertyName");}

            // The property is added directly, with no level check and no formatting; a repeated
            // name goes to the collection's Add as is.
            entry.ExtendedProperties.Add(propertyName, propertyValue);
            
            return entry;
        }

        /// <summary>
        /// Adds an extended property to the log entry and returns the log entry.
        /// </summary>
        /// <remarks>
        /// This helper method uses the format function of the current LoggerService to format the 
        /// property value as a string and add it to the <see cref="LogEntry"/>.
        /// </remarks>
        public static LogEntry AddExtendedPropertyToEntry(LogEntry entry, string propertyName, object propertyValue)
        {
            if (entry == null){throw new ArgumentNullException("entry");}
            if (string.IsNullOrEmpty(propertyName)) {throw new ArgumentNullException("propertyName");}

            // The service's Format builds the name and value pair, so the value's textual form is
            // chosen by the service, not here.
            entry.ExtendedProperties.Add(_loggerService.Format(propertyName, propertyValue));

            return entry;
        }

        /// <summary>
        /// Adds a range of properties to the LogEntry using <see cref="AddExtendedPropertyToEntry(LogEntry,string,string)"/>.
        /// </summary>
        public static LogEntry AddExtendedPropertyRangeToEntry(LogEntry entry,
                                                               System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> iterator)
        {
            if (entry == null) { throw new ArgumentNullException("entry"); }
            // A null sequence adds nothing and is not an error, unlike a null entry.
            if (iterator == null) { return entry;}

            foreach( System.Collections.Generic.KeyValuePair<string,string> pair in iterator)
            {
                entry.ExtendedProperties.Add(pair);
            }
            return entry;
        }


        /// <summary>
        /// Adds a range of properties to the LogEntry using <see cref="AddExtendedPropertyToEntry(LogEntry,string,object)"/>.
        /// </summary>
        public static LogEntry AddExtendedPropertyRangeToEntry(LogEntry entry,
                                                               System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>> iterator)
        {
            if (entry == null) { throw new ArgumentNullException("entry"); }
            if (iterator == null) { return entry; }

            // Unlike the string overload, object values are formatted only when the entry would be
            // logged, so formatting costs nothing for filtered entries and their properties are
            // dropped.
            if (_loggerService.ShouldLog(entry))
            {
                foreach (System.Collections.Generic.KeyValuePair<string,object> pair in iterator)
                {
                    entry.ExtendedProperties.Add(_loggerService.Format(pair.Key, pair.Value));
                }
            }

            return entry;
        }

        /// <summary>
        /// Adds exception information to the log entry and returns the log entry.
        /// </summary>
        public static LogEntry AddExceptionToEntry(LogEntry entry, Exception exception, bool handled)
        {
            return AddExceptionToEntry(entry, exception, null, handled);
        }

        /// <summary>
        /// Adds exception information to the log entry and returns the log entry.
        /// </summary>
        /// <remarks>
	    /// Assumes the supplied exception is handled (and therefore no error exists.)
        /// </remarks>
        public static LogEntry AddExceptionToEntry(LogEntry entry, Exception exception, Exception wrappedException)
        {
            // This overload requires a wrapped exception; the overload taking only a handled flag
            // passes null instead.
            if (wrappedException == null) { throw new ArgumentNullException("wrappedException"); }
            // Marks the exception as handled, since it was wrapped in another exception.
            return AddExceptionToEntry(entry, exception, wrappedException, true);
        }


        /// <summary>
        /// Adds exception information to the log entry and returns the log entry.
        /// </summary>
        public static LogEntry AddExceptionToEntry(LogEntry entry, Exception exception, Exception wrappedException, bool handled)
        {
            if (entry == null) { throw new ArgumentNullException("entry"); }
            if (exception == null) { throw new ArgumentNullException("exception"); }

            // let the service know this is an exception object.
            entry.ExceptionInfo = _loggerService.Format(exception, wrappedException, handled);
            return entry;
        }

        /// <summary>
        /// Returns the declaring type's full name and method name of the first frame outside this
        /// namespace, and sets line to its file line number (0 when no symbols are available).
        /// </summary>
        private static string GetCallingMethodName(ref int line)
        {
            // Skipping one frame drops this method itself; the remaining frames of this namespace
            // are skipped by the index search.
            StackTrace st = new StackTrace(1, true);

            // Reset first so a failed lookup leaves line at 0.
            line = 0;
            int? startingPointIndexOrNull = GetCallingMethodsIndexFromStack(st);
            if( startingPointIndexOrNull == null)
            {
                return string.Empty;
            }

            StackFrame sf = st.GetFrame(startingPointIndexOrNull.Value);

            line = sf.GetFileLineNumber();

            // Example: a caller Run in type App.Worker gives "App.Worker.Run".
            return sf.GetMethod().DeclaringType.FullName + "." + sf.GetMethod().Name;
        }

        /// <summary>
        /// Returns the index of the first frame whose declaring type lies outside this namespace,
        /// or null when every frame is inside it.
        /// </summary>
        private static int? GetCallingMethodsIndexFromStack(StackTrace stack)
        {
            if( stack == null) { return null; }

            int index=0;
            while( index < stack.FrameCount)
            {
                StackFrame stackFrame = stack.GetFrame(index);

                System.Reflection.MethodBase method = stackFrame.GetMethod();

                // Namespace is compared exactly, so callers in child namespaces such as
                // CommonComponents.Instrumentation.Contract count as outside callers.
                if( method.DeclaringType.Namespace != typeof(Logger).Namespace) { break; }

                ++index;
            }

            // Reaching the end means no frame outside this namespace exists, so there is no caller
            // to report.
            if( index == stack.FrameCount) { return null; }
            return index;
        }

        #endregion

    }
}
