using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonComponents.Shared.Properties;
using System.Globalization;

namespace CommonComponents.Shared
{
    /// <summary>
    /// The type of exception thrown by implementations of <see cref="IEventHandlerOverrideStrategy"/> when
    /// they can't compute an effective handler list.
    /// </summary>
    [Serializable]
    public class HandlerOverrideStrategyException : InvalidOperationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HandlerOverrideStrategyException"/> class
        /// for the specified strategy type and event.
        /// </summary>
        /// <param name="strategyType">The type of the <see cref="IEventHandlerOverrideStrategy"/></param>
        /// <param name="eventName">The name of the event for which the exception was raised.</param>
        public HandlerOverrideStrategyException(Type strategyType, string eventName)
            : base(CreateMessage(strategyType.FullName, eventName))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HandlerOverrideStrategyException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public HandlerOverrideStrategyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HandlerOverrideStrategyException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="innerException">The inner exception.</param>
        public HandlerOverrideStrategyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HandlerOverrideStrategyException"/> class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> with the serialized object.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that indicates the source and destination
        /// of the serialized stream.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected HandlerOverrideStrategyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Creates an exception message based on the name of the strategy and the name of
        /// the event being handled. 
        /// </summary>
        /// <param name="strategyTypeName">The full name of the type of the strategy.</param>
        /// <param name="eventName">The name of the event that the strategy is overriding.</param>
        /// <returns>The appropriate message.</returns>
        private static string CreateMessage(string strategyTypeName, string eventName)
        {
            // Uses the current culture for formatting. The strategy type's full name and the event
            // name fill the resource's format placeholders.
            return string.Format(CultureInfo.CurrentCulture, Resources.EventHandlerOverrideStrategy,
                strategyTypeName, eventName);
        }
    }
}
