namespace CommonComponents.Communication.Transport.WcfServer
{
	#region using

	using System;
	using System.IO;
	using System.Runtime.Serialization;
	using System.ServiceModel.Channels;

	#endregion

	[Serializable]
	public class WcfTransportMessage : ISerializable
	{
		public WcfTransportMessage(TransportMessage transportMessage)
		{
			if (ReferenceEquals(transportMessage, null))
			{
				throw new ArgumentNullException("transportMessage");
			}

			this.TransportMessage = transportMessage;
		}

		public TransportMessage TransportMessage
		{
			get;
			private set;
		}

		protected WcfTransportMessage(SerializationInfo info, StreamingContext context)
		{
			DeserializeTransportMessage((byte[])info.GetValue(EndPointKey, typeof(byte[])));
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(EndPointKey, SerializeTransportMessage());
		}

		private void DeserializeTransportMessage(byte[] buf)
		{
			var serializer = new NetDataContractSerializer();
			using (var memoryStream = new MemoryStream(buf, false))
			{
				this.TransportMessage = (TransportMessage)serializer.Deserialize(memoryStream);
			}
		}

		private byte[] SerializeTransportMessage()
		{
			var serializer = new NetDataContractSerializer();
			byte[] buf;

			using (var memoryStream = new MemoryStream())
			{
				serializer.Serialize(memoryStream, this.TransportMessage);
				buf = memoryStream.ToArray();
				memoryStream.Close();
			}

			return buf;
		}

		private const string EndPointKey = "ChannelEndpointElement";
	}
}
