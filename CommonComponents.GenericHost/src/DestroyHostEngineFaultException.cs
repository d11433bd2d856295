using System;
using System.Runtime.Serialization;
using CommonComponents.GenericHost.Properties;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Failed to destroy the <see cref="IHostEngineService"/>.
	/// </summary>
	[Serializable]
	public class DestroyHostEngineFaultException : Exception
	{
		#region Fields

		/// <summary>
		/// These three are set only by the detailed constructor and by deserialization; the
		/// message-only constructors leave them null.
		/// </summary>
		private string hostName;
		private string hostType;
		private string hostTypeAssembly;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="DestroyHostEngineFaultException"/> class.
		/// </summary>
		/// <param name="hostName">Name of the host.</param>
		/// <param name="hostType">Type of the host.</param>
		/// <param name="hostTypeAssembly">The host type assembly.</param>
		/// <param name="innerException">Wrapped exception.</param>
		public DestroyHostEngineFaultException(string hostName, string hostType,
			string hostTypeAssembly, Exception innerException)
			: base(CreateMessage(hostName, hostType, hostTypeAssembly, innerException), innerException)
		{
			this.hostName = hostName;
			this.hostType = hostType;
			this.hostTypeAssembly = hostTypeAssembly;
		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="DestroyHostEngineFaultException"/> class.
		/// </summary>
		/// <param name="message">Error message.</param>
		public DestroyHostEngineFaultException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="DestroyHostEngineFaultException"/> class.
		/// </summary>
		/// <param name="message">Error message.</param>
		/// <param name="innerException">Wrapped exception.</param>
		public DestroyHostEngineFaultException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="DestroyHostEngineFaultException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected DestroyHostEngineFaultException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Keys must match those written in GetObjectData, or the values are lost when the
			// exception is marshalled across AppDomains.
			hostName = info.GetString("hostName");
			hostType = info.GetString("hostType");
			hostTypeAssembly = info.GetString("hostTypeAssembly");
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the name of the host.
		/// </summary>
		/// <value>The name of the host.</value>
		public string HostName
		{
			get { return hostName; }
		}

		/// <summary>
		/// Gets the the type of the host engine.
		/// </summary>
		/// <value>The the type of the host engine.</value>
		public string HostType
		{
			get { return hostType; }
		}

		/// <summary>
		/// Gets the host's type assembly.
		/// </summary>
		/// <value>The host type assembly.</value>
		public string HostTypeAssembly
		{
			get { return hostTypeAssembly; }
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
			// Checked before the base call so the error names this parameter.
			if (ReferenceEquals(info, null))
			{
				throw new ArgumentNullException("info");
			}
			
			// The base state is written first, so the message and inner exception are kept along
			// with the fields below.
			base.GetObjectData(info, context);
			
			info.AddValue("hostName", hostName, typeof(string));
			info.AddValue("hostType", hostType, typeof(string));
			info.AddValue("hostTypeAssembly", hostTypeAssembly, typeof(string));
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Builds the text from the host name, type and assembly plus the inner message, formatted
		/// with the current culture; a null inner exception passes null as the last argument.
		/// </summary>
		static string CreateMessage(string hostName, string hostType,
			string hostTypeAssembly, Exception innerException)
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture,
				Resources.Message_HostEngineServiceDestroyFailedException,
				hostName, hostType, hostTypeAssembly,
				innerException != null ? innerException.Message : null);
		}

		#endregion
	}
}
