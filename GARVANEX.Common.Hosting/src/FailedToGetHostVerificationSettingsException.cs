/*
 * Exception type for a failure to read host verification settings, deriving from
 * HostVerificationException, with the usual message, inner-exception and serialization
 * constructors. The protected serialization constructor lets this serializable type be rebuilt
 * after it has been serialized.
 */
namespace GARVANEX.Common.Hosting
{
    using System;
    using System.Runtime.Serialization;

    ///<summary>Thrown when the host verification settings cannot be read from the host's profile</summary>
    [Serializable]
    public class FailedToGetHostVerificationSettingsException : HostVerificationException
    {
        public FailedToGetHostVerificationSettingsException(string message)
            : base(message)
        {
        }

        public FailedToGetHostVerificationSettingsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected FailedToGetHostVerificationSettingsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
