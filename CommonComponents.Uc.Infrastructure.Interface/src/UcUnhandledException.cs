/*
 * Defines a serializable ApplicationException type with the standard message, inner-exception and
 * serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace CommonComponents.Uc.Infrastructure.Interface
{
	[Serializable]
	public class UcUnhandledException: ApplicationException
	{
		public UcUnhandledException(){}
		
		public UcUnhandledException(String message): base (message) {}
		
		public UcUnhandledException(String message, Exception inner): base(message, inner) {}
		
		/// <summary>
		/// Lets the runtime rebuild the exception when it is deserialized.
		/// </summary>
		protected UcUnhandledException(SerializationInfo info, StreamingContext context): base(info, context)
		{}
	}
}
