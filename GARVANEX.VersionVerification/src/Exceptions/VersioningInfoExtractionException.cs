using System;
using System.Linq;
using System.Runtime.Serialization;

namespace GARVANEX.VersionVerification.Exceptions
{
    /// <summary>
    /// Exception raised when the version provider fails to extract version related data from the requestor
    /// </summary>
    [Serializable]
    public class VersioningInfoExtractionException : Exception
    {
        #region CTor

        /// <summary>
        /// Default constructor
        /// </summary>
        public VersioningInfoExtractionException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class.
        /// </summary>
        /// <param name="message">The error message that explaines the reason for the exception.</param>
        public VersioningInfoExtractionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class.
        /// </summary>
        /// <param name="info">he data for serializing or deserializing the object.</param>
        /// <param name="context">context.</param>
        protected VersioningInfoExtractionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class.
        /// </summary>
        /// <param name="message">The error message that explaines the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or null if no inner exception is specified.</param>
        public VersioningInfoExtractionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion        
    }
}
