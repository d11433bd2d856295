using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using CommonComponents.Configuration.Contract;
using CommonComponents.Instrumentation;
using GARVANEX.Common;
using GARVANEX.Common.Communication;
using GARVANEX.EventNotifications.Dto;
using GARVANEX.EventNotifications.Rules;

namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    /// <summary>
    /// InvalidNotificationProfileException.
    /// </summary>
    [Serializable]
    public class InvalidNotificationProfileException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the InvalidNotificationProfileException class.
        /// </summary>
        public InvalidNotificationProfileException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the InvalidNotificationProfileException class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvalidNotificationProfileException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the InvalidNotificationProfileException class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected InvalidNotificationProfileException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the InvalidNotificationProfileException class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">Inner exception.</param>
        public InvalidNotificationProfileException(String message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
