using System;
using System.Runtime.Serialization;

namespace GARVANEX.VersionVerification.Exceptions
{
    /// <summary>
    /// Represents the exception which is thrown when an error occurs while
    /// getting verification settings.
    /// </summary>
	[Serializable]
	public class FailedToGetVerificationSettingsException : Exception
	{		
		/// <summary>
        /// Initializes a new instance of the FailedToGetVerificationSettingsException class.
		/// </summary>
		public FailedToGetVerificationSettingsException()
		{
			
		}
		
		/// <summary>
        /// Initializes a new instance of the FailedToGetVerificationSettingsException class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public FailedToGetVerificationSettingsException(string message) : base(message)
		{
			
		}
		
		/// <summary>
        /// Initializes a new instance of the FailedToGetVerificationSettingsException class with serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
		protected FailedToGetVerificationSettingsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			
		}
		
		/// <summary>
        /// Initializes a new instance of the FailedToGetVerificationSettingsException class with a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		public FailedToGetVerificationSettingsException(string message, Exception innerException) : base(message, innerException)
		{
			
		}
    }
}
