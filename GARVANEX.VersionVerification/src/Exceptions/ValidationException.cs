using System;
using System.Runtime.Serialization;

namespace GARVANEX.VersionVerification.Exceptions
{
    /// <summary>
    /// Exception raised when a version template or a requirements definition is invalid
    /// </summary>
    [Serializable]
    public class ValidationException : Exception
    {
        public ValidationException(string message)
            : base(message)
        {
        }

        protected ValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
