/*
 * Raised when creating and activating a host engine fails. It carries the host name, type and
 * assembly alongside the inner exception and builds its message from them. The three values are
 * written and read again during serialization.
 */
namespace CommonComponents.GenericHost
{
	using System;
	using System.Runtime.Serialization;
	using CommonComponents.GenericHost.Properties;

	[Serializable]
	public class CreateHostEngineFaultException : Exception
	{
		private string hostName;
		private string hostType;
		private string hostTypeAssembly;

		/// <summary>
		/// Only this constructor records the three host values; the other constructors leave them
		/// null.
		/// </summary>
		public CreateHostEngineFaultException(string hostName, 
			string hostType, string hostTypeAssembly, Exception innerException)
			: base(CreateMessage(hostName, hostType, hostTypeAssembly, innerException), innerException)
		{
			this.hostName = hostName;
			this.hostType = hostType;
			this.hostTypeAssembly = hostTypeAssembly;
		}

		public CreateHostEngineFaultException(string message)
			: base(message)
		{
		}

		public CreateHostEngineFaultException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public string HostName { get { return hostName; } }

		public string HostType { get { return hostType; } }

		public string HostTypeAssembly { get { return hostTypeAssembly; } }

		protected CreateHostEngineFaultException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			hostName = info.GetString("hostName");
			hostType = info.GetString("hostType");
			hostTypeAssembly = info.GetString("hostTypeAssembly");
		}

		/// <summary>
		/// The keys written here must match those read by the deserializing constructor, or the
		/// host values come back wrong after a round trip.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(object.ReferenceEquals(info, null))
				throw new ArgumentNullException("info");

			base.GetObjectData(info, context);

			info.AddValue("hostName", hostName, typeof(string));
			info.AddValue("hostType", hostType, typeof(string));
			info.AddValue("hostTypeAssembly", hostTypeAssembly, typeof(string));
		}

		/// <summary>
		/// This is static because it runs inside the base-constructor call. The resource format
		/// receives the name, type, assembly and inner message in that order, and null in place of
		/// the message when there is no inner exception.
		/// </summary>
		private static string CreateMessage(string hostName, 
			string hostType, string hostTypeAssembly, Exception innerException)
		{
			return string.Format(
				Resources.Message_HostEngineServiceCreateFailedException,
				hostName, hostType, hostTypeAssembly,
				innerException != null ? innerException.Message : (string)null
				);
		}
	}
}
