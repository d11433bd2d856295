using System;
using System.Runtime.Serialization;

namespace GARVANEX.VersionVerification.Exceptions
{
    /// <summary>
    /// Exception raised when the version of a subsystem component cannot be verified
    /// </summary>
    [Serializable]
    public class SubsystemComponentVersionVerificationException : Exception
    {
        public SubsystemComponentVersionVerificationException(string message)
            : base(message)
        {
        }

        protected SubsystemComponentVersionVerificationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
