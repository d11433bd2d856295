using System;
using System.Runtime.Serialization;

namespace GARVANEX.VersionVerification.Exceptions
{
    /// <summary>
    /// Exception raised when a subsystem holds no component of the type asked for
    /// </summary>
    [Serializable]
    public class ComponentNotFoundException : Exception
    {
        public ComponentNotFoundException(string message)
            : base(message)
        {
        }

        protected ComponentNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
