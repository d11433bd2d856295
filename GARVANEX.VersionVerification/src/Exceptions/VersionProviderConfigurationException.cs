using System;
using System.Runtime.Serialization;

namespace GARVANEX.VersionVerification.Exceptions
{
    /// <summary>
    /// Exception raised when the version providers in the SecureAccessConnect configuration file are incorrect
    /// </summary>
    [Serializable]
    public class VersionProviderConfigurationException : Exception
    {
        #region CTor

        /// <summary>
        /// Default constructor
        /// </summary>
        public VersionProviderConfigurationException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class.
        /// </summary>
        /// <param name="message">The error message that explaines the reason for the exception.</param>
        public VersionProviderConfigurationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class.
        /// </summary>
        /// <param name="info">he data for serializing or deserializing the object.</param>
        /// <param name="context">context.</param>
        protected VersionProviderConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class.
        /// </summary>
        /// <param name="message">The error message that explaines the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or null if no inner exception is specified.</param>
        public VersionProviderConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion        
    }
}
