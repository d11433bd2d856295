using System;
using System.Runtime.Serialization;

namespace GARVANEX.VersionVerification.Exceptions
{
    /// <summary>
    /// Represents the exception which is thrown when an error occurs while
    /// resolving component version file belonging to certain subsystem.
    /// </summary>    
	[Serializable]
	public class FailedToResolveComponentVersionException : Exception
	{
		/// <summary>
        /// Initializes a new instance of the FailedToResolveComponentVersionException class.
		/// </summary>
		public FailedToResolveComponentVersionException()
		{
			
		}
		
		/// <summary>
        /// Initializes a new instance of the FailedToResolveComponentVersionException class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public FailedToResolveComponentVersionException(string message) : base(message)
		{
			
		}
		
		/// <summary>
        /// Initializes a new instance of the FailedToResolveComponentVersionException class with serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
		protected FailedToResolveComponentVersionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			
		}
		
		/// <summary>
        /// Initializes a new instance of the FailedToResolveComponentVersionException class with a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		public FailedToResolveComponentVersionException(string message, Exception innerException) : base(message, innerException)
		{
			
		}
    }
}
