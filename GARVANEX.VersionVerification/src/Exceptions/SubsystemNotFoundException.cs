using System;
using System.Runtime.Serialization;

namespace GARVANEX.VersionVerification.Exceptions
{
    /// <summary>
    /// Exception raised when subsystem is not found
    /// </summary>
    [Serializable]
    public class SubsystemNotFoundException : Exception
    {
        #region CTor

        /// <summary>
        /// Default constructor
        /// </summary>
        public SubsystemNotFoundException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class.
        /// </summary>
        /// <param name="message">The error message that explaines the reason for the exception.</param>
        public SubsystemNotFoundException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class.
        /// </summary>
        /// <param name="info">he data for serializing or deserializing the object.</param>
        /// <param name="context">context.</param>
        protected SubsystemNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class.
        /// </summary>
        /// <param name="message">The error message that explaines the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or null if no inner exception is specified.</param>
        public SubsystemNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion        
    }
}
