/*
 * Exception type for notification cache failures, offering the usual message and inner-exception
 * constructors.
 */
using System;
using System.Runtime.Serialization;

namespace GARVANEX.EventNotifications
{
    [Serializable]
    public class NotificationsCacheExeption : Exception
    {
        public NotificationsCacheExeption()
        {
        }

        public NotificationsCacheExeption(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data, which the Serializable attribute needs for
        /// deserialization.
        /// </summary>
        protected NotificationsCacheExeption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public NotificationsCacheExeption(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
