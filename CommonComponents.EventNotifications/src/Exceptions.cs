/*
 * Declares three exception types that derive directly from Exception, each with the usual four
 * constructors and no fields or behavior of their own, so catch blocks can tell them apart only by
 * type.
 */
using System;
using System.Runtime.Serialization;

namespace CommonComponents.EventNotifications {
    [Serializable]
    public class FailedToSendNotificationException : Exception 
    {
        public FailedToSendNotificationException() { }
        public FailedToSendNotificationException(string message) : base(message) { }
        /// <summary>
        /// The runtime uses this constructor when it deserializes the exception, and together with
        /// the Serializable attribute it lets the exception be serialized; a derived class would
        /// pass its own info and context on to it.
        /// </summary>
        protected FailedToSendNotificationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Passing the inner exception keeps the underlying failure's message and stack trace for
        /// callers that log or rethrow.
        /// </summary>
        public FailedToSendNotificationException(string message, Exception innerException) : base(message, innerException) { }
    }
	
	[Serializable]
    public class SettingsValidationException : Exception 
    {
        public SettingsValidationException() { }
        public SettingsValidationException(string message) : base(message) { }
        protected SettingsValidationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public SettingsValidationException(string message, Exception innerException) : base(message, innerException) { }
    }
	
	[Serializable]
    public class InvalidSidFormatException : Exception {

        public InvalidSidFormatException() { }
        public InvalidSidFormatException(string message) : base(message) { }
        protected InvalidSidFormatException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public InvalidSidFormatException(string message, Exception innerException) : base(message, innerException) { }
    }
}
