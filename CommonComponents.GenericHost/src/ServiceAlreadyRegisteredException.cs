/*
 * Exception raised when a service type is already registered. It derives from
 * InvalidOperationException, so handlers for that type also catch it. The constructors cover the
 * usual exception shapes plus string.Format helpers. The protected constructor, together with the
 * Serializable attribute, supports runtime serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonComponents.Shared.Utility;
using CommonComponents.GenericHost.Properties;

namespace CommonComponents.GenericHost
{
    [Serializable()]
    public class ServiceAlreadyRegisteredException : InvalidOperationException
	{
		public ServiceAlreadyRegisteredException()
			: base()
		{
		}

        /// <summary>
        /// The message is the resource format string with the type's assembly-qualified name as its
        /// only argument.
        /// </summary>
        public ServiceAlreadyRegisteredException(Type serviceType)
            : base(string.Format(Resources.ServiceAlreadyRegistredMessage, serviceType.AssemblyQualifiedName))
		{
		}

		public ServiceAlreadyRegisteredException(string message)
			: base(message)
		{
		}

		public ServiceAlreadyRegisteredException(string format, object arg)
            : base(string.Format(format, arg))
		{
		}

		/// <summary>
		/// The single-argument overload above is chosen for exactly one argument; this one takes
		/// the rest.
		/// </summary>
		public ServiceAlreadyRegisteredException(string format, params object[] args)
            : base(string.Format(format, args))
		{
		}

		public ServiceAlreadyRegisteredException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected ServiceAlreadyRegisteredException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
