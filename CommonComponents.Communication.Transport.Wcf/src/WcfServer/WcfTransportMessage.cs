/*
 * Wraps a TransportMessage for WCF. Through ISerializable, GetObjectData stores the message as a
 * BinaryFormatter byte array and the serialization constructor restores it from those bytes, so
 * only the wrapped message travels, under one key.
 */
namespace CommonComponents.Communication.Transport.WcfServer
{
	#region using

	using System;
	using System.IO;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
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

		// BinaryFormatter, as the remoting transport: Mono's NetDataContractSerializer cannot read back the
		// object-typed values (the call's arguments) that a transport message carries.
		private void DeserializeTransportMessage(byte[] buf)
		{
			var serializer = new BinaryFormatter();
			// Read-only stream over the received bytes, which hold one serialized
			// TransportMessage.
			using (var memoryStream = new MemoryStream(buf, false))
			{
				this.TransportMessage = (TransportMessage)serializer.Deserialize(memoryStream);
			}
		}

		private byte[] SerializeTransportMessage()
		{
			var serializer = new BinaryFormatter();
			byte[] buf;

			using (var memoryStream = new MemoryStream())
			{
				serializer.Serialize(memoryStream, this.TransportMessage);
				// ToArray copies only the written length, not the stream's whole buffer.
				buf = memoryStream.ToArray();
				memoryStream.Close();
			}

			return buf;
		}

		/// <summary>
		/// Same text as the key in TransportChannelClientConfiguration, but a separate constant;
		/// both the writing and reading side of this class must use it.
		/// </summary>
		private const string EndPointKey = "ChannelEndpointElement";
	}
}
