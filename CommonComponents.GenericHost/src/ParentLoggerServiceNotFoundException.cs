using System;
using System.Runtime.Serialization;
using CommonComponents.GenericHost.Properties;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Instrumentation objects of the child host use the concrete logger of
	/// the parent host.
	/// A required logger has not been registered in the parent's 
	/// service container.
	/// </summary>
	[Serializable]
	public class ParentLoggerServiceNotFoundException : Exception
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="ParentLoggerServiceNotFoundException"/> class.
		/// </summary>
		/// <param name="setup">Provides the setup of the host engine.</param>
		public ParentLoggerServiceNotFoundException(HostEngineSetup setup)
			: base(CreateMessage(setup.HostName))
		{
		}

		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="ParentLoggerServiceNotFoundException"/> class.
		/// </summary>
		/// <param name="message">Error message.</param>
		public ParentLoggerServiceNotFoundException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="ParentLoggerServiceNotFoundException"/> class.
		/// </summary>
		/// <param name="message">Error message.</param>
		/// <param name="innerException">Wrapped exception.</param>
		public ParentLoggerServiceNotFoundException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="ParentLoggerServiceNotFoundException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected ParentLoggerServiceNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Builds the message from the host name in the engine setup; the constructor dereferences
		/// setup, so a null setup throws NullReferenceException before the base constructor runs.
		/// </summary>
		static string CreateMessage(string hostName)
		{
			// Uses the current culture, so the message text follows the thread's culture settings
			// at the point the exception is built.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture,
				Resources.Message_ParentLoggerServiceNotFoundException, hostName);
		}

		#endregion
	}
}
