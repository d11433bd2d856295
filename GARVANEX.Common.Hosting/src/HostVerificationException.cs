namespace GARVANEX.Common.Hosting
{
    using System;
    using System.Runtime.Serialization;

    ///<summary>Exception type for host verification errors</summary>
    [Serializable]
    public class HostVerificationException : Exception
    {
        ///<summary>Initializes a new <see cref="HostVerificationException"/> instance</summary>
        public HostVerificationException()
        {
        }

        ///<summary>Initializes a new <see cref="HostVerificationException"/> instance</summary>
        ///<param name="message">Exception message</param>
        public HostVerificationException(string message)
            : base(message)
        {
        }

        /// <summary>Initializes a new <see cref="HostVerificationException"/> instance</summary>
        protected HostVerificationException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        ///<summary>Initializes a new <see cref="HostVerificationException"/> instance</summary>
        ///<param name="message">Exception message</param>
        ///<param name="innerException">Inner exception</param>
        public HostVerificationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
