using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Class DalBaseException
    /// </summary>
    [Serializable()]
    public class DalBaseException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DalBaseException"/> class.
        /// </summary>
        public DalBaseException() : base() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="DalBaseException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DalBaseException(string message) : base(message) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="DalBaseException"/> class.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arg">The arg.</param>
        public DalBaseException(string format, object arg) : base(string.Format(format, arg)) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="DalBaseException"/> class.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        public DalBaseException(string format, params object[] args) : base(string.Format(format, args)) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="DalBaseException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public DalBaseException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="DalBaseException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected DalBaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Class DalExecuteException
    /// </summary>
    [Serializable]
    public class DalExecuteException : DalException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DalExecuteException"/> class.
        /// </summary>
        public DalExecuteException()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DalExecuteException"/> class.
        /// </summary>
        /// <param name="dalRObjectName">Name of the dal R object.</param>
        public DalExecuteException( ReadOnlyDalObjectName dalRObjectName):base(dalRObjectName)
        {
        }

        /// <summary>
        /// Carries the object name of the failing command together with the underlying error, so
        /// the failure can be traced to one stored procedure.
        /// </summary>
        public DalExecuteException(ReadOnlyDalObjectName dalRObjectName, Exception innerException)
           : base(dalRObjectName, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor; it is needed so the exception keeps its state when serialized
        /// across a boundary, together with the Serializable attribute.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected DalExecuteException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Class DalReadException
    /// </summary>
    [Serializable]
    public class DalReadException : DalException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DalReadException"/> class.
        /// </summary>
        public DalReadException()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DalReadException"/> class.
        /// </summary>
        /// <param name="dalRObjectName">Name of the dal R object.</param>
        public DalReadException(ReadOnlyDalObjectName dalRObjectName):base(dalRObjectName)
        {
        }

        /// <summary>
        /// Same shape as the execute variant, but raised for failures while reading results rather
        /// than while executing.
        /// </summary>
        public DalReadException(ReadOnlyDalObjectName dalRObjectName, Exception innerException)
            : base(dalRObjectName, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor; it keeps the exception usable after being serialized,
        /// together with the Serializable attribute.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected DalReadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
