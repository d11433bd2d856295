using System;
using System.Runtime.Serialization;
using CommonComponents.GenericHost.Properties;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// The type specified by configuration is not an <see cref="Shared.Services.Internal.Logging.ILogWriter"/> implementation.
	/// </summary>
	[Serializable]
	public class LogWriterBadTypeException : Exception
	{
		#region Fields

		/// <summary>
		/// Set only by the Type constructor and by deserialization; the message-only constructors
		/// leave it null, and a null is still written out by GetObjectData.
		/// </summary>
		string logWriterTypeName;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="LogWriterBadTypeException"/> class.
		/// </summary>
		/// <param name="logWriterType">Type of the log writer.</param>
		/// <param name="innerException">Wrapped exception.</param>
		public LogWriterBadTypeException(Type logWriterType, Exception innerException)
			: base(CreateMessage(logWriterType.FullName, innerException), innerException)
		{
			logWriterTypeName = logWriterType.FullName;
		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="LogWriterBadTypeException"/> class.
		/// </summary>
		/// <param name="message">Error message.</param>
		public LogWriterBadTypeException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="LogWriterBadTypeException"/> class.
		/// </summary>
		/// <param name="message">Error message.</param>
		/// <param name="innerException">Wrapped exception.</param>
		public LogWriterBadTypeException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="LogWriterBadTypeException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected LogWriterBadTypeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Must use the same key that GetObjectData writes, or the name is lost when the
			// exception crosses an AppDomain boundary.
			logWriterTypeName = info.GetString("logWriterTypeName");
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the name of the type.
		/// </summary>
		/// <value>Name of the type.</value>
		public string LogWriterTypeName
		{
			get { return logWriterTypeName; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Sets the <see cref="SerializationInfo"/> with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Rejects a null info before the base call, so the error names this parameter.
			if (ReferenceEquals(info, null))
			{
				throw new ArgumentNullException("info");
			}
			
			// The base fields must be written as well, or the message and inner exception would
			// not survive deserialization.
			base.GetObjectData(info, context);
			
			info.AddValue("logWriterTypeName", logWriterTypeName, typeof(string));
		}

		#endregion

		#region Private methods

		/// <summary>
		/// The inner exception is optional; when it is null, a null is passed as the second format
		/// argument and that slot formats as empty text.
		/// </summary>
		static string CreateMessage(string logWriterTypeName, Exception innerException)
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture,
				Resources.Message_LogWriterBadTypeException, logWriterTypeName,
				innerException != null ? innerException.Message : null);
		}

		#endregion
	}
}
