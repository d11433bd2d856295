/*
 * Extension methods that let a LogEntry be filled in by chained calls: each one forwards the entry
 * and its arguments to the matching static Logger ...ToEntry method and returns whatever that
 * method returns.
 */
using System;

namespace CommonComponents.Instrumentation {
	public static class LoggerExtensions {
		public static LogEntry AddHostName(this LogEntry entry) {
			return Logger.AddHostNameToEntry(entry);
		}

		public static LogEntry AddMessage( this LogEntry entry, Logger.MessageFunc messageFunc ) {
			return Logger.AddMessageToEntry( entry, messageFunc );
		}

		public static LogEntry AddMethodName( this LogEntry logEntry ) {
			return Logger.AddMethodNameToEntry( logEntry );
		}

		public static LogEntry AddExtendedProperty( this LogEntry entry, string propertyName, string propertyValue ) {
			return Logger.AddExtendedPropertyToEntry( entry, propertyName, propertyValue );
		}

		public static LogEntry AddExtendedProperty( this LogEntry entry, string propertyName, object propertyValue ) {
			return Logger.AddExtendedPropertyToEntry( entry, propertyName, propertyValue );
		}

		/// <summary>
		/// Shorthand that passes handled as true, so an exception added without a flag is recorded
		/// as handled.
		/// </summary>
		public static LogEntry AddException(this LogEntry entry, Exception exception) {
			return Logger.AddExceptionToEntry(entry, exception, true);
		}

		public static LogEntry AddException(this LogEntry entry, Exception exception, bool handled) {
			return Logger.AddExceptionToEntry(entry, exception, handled);
		}

		/// <summary>
		/// Forwards to the Logger overload that takes no handled flag, rather than supplying one
		/// here.
		/// </summary>
		public static LogEntry AddException(this LogEntry entry, Exception exception, Exception wrappedException) {
			return Logger.AddExceptionToEntry( entry, exception, wrappedException);
		}

		public static LogEntry AddException(this LogEntry entry, Exception exception, Exception wrappedException, bool handled) {
			return Logger.AddExceptionToEntry(entry, exception, wrappedException, handled);
		}
	}
}
