/*
 * Serializable InvalidOperationException subtype whose constructors take a plain message, a format
 * string with arguments, or an inner exception, plus the serialization constructor.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;


namespace CommonComponents.Shared
{
	[Serializable]
	public class ReadOnlyException : System.InvalidOperationException
	{
		#region Constructors

		public ReadOnlyException()
		{
		}

		public ReadOnlyException(string message)
			: base( message )
		{
		}

		/// <summary>
		/// The message comes from string.Format, so placeholders that don't match the arguments
		/// throw a FormatException before the base constructor runs.
		/// </summary>
		public ReadOnlyException(string format, Object arg)
			: base( string.Format(format, arg) )
		{
		}

		public ReadOnlyException(string format, params Object[] args)
			: base( string.Format(format, args) )
		{
		}

		public ReadOnlyException(string message, Exception innerException)
			: base( message, innerException )
		{
		}

		/// <summary>
		/// Used during deserialization; the link demand limits direct callers to code granted the
		/// serialization formatter permission.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected ReadOnlyException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{
		}

		#endregion
	}
}
