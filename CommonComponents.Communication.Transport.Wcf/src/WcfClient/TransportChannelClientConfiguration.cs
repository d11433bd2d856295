/*
 * Carries a WCF client endpoint element through serialization. GetObjectData stores the element as
 * an XML fragment string under one key, and the serialization constructor parses that string back
 * into a new element. Both directions call non-public ConfigurationElement methods through
 * reflection.
 */
namespace CommonComponents.Communication.Transport.WcfClient
{
	#region using

	using System;
	using System.Configuration;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.ServiceModel.Configuration;
	using System.Text;
	using System.Xml;

	#endregion

	[Serializable]
	internal class TransportChannelClientConfiguration : ISerializable
	{
		protected TransportChannelClientConfiguration(SerializationInfo info, StreamingContext context)
		{
			DeserializeClientConfig(info.GetString(EndPointKey));
		}

		public ChannelEndpointElement EndpointElement
		{
			get;
			private set;
		}

		public TransportChannelClientConfiguration(ChannelEndpointElement endpointElement)
		{
			if (ReferenceEquals(endpointElement, null))
			{
				throw new ArgumentNullException("endpointElement");
			}

			this.EndpointElement = endpointElement;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(EndPointKey, SerializeClientConfig());
		}

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used via reflection.")]
		private void DeserializeClientConfig(string configData)
		{
			using (var stringReader = new StringReader(configData))
			{
				var xsettings = new XmlReaderSettings();
				xsettings.ConformanceLevel = ConformanceLevel.Fragment;

				using (var reader = XmlReader.Create(stringReader, xsettings))
				{
					// Advances to the first node, the endpoint element, so that DeserializeElement
					// starts on it.
					reader.Read();
					// A fresh element is created before its attributes are read into it, since on
					// this path EndpointElement is otherwise unset.
					this.EndpointElement = new ChannelEndpointElement();
					_methodDeserializeElement.Invoke(this.EndpointElement, new object[] { reader, false });
					reader.Close();
					stringReader.Close();
				}
			}
		}

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used via reflection.")]
		private string SerializeClientConfig()
		{
			var sb = new StringBuilder();
			var writer = new XmlTextWriter(new StringWriter(sb, CultureInfo.InvariantCulture));
			// Writes the element with its attributes as an endpoint XML element into sb; Close
			// flushes the writer before sb is read.
			_methodSerializeElement.Invoke(this.EndpointElement, new object[] { writer, "endpoint" });
			writer.Close();

			return sb.ToString();
		}

		private const string EndPointKey = "ChannelEndpointElement";

		/// <summary>
		/// Looked up once per type; both are instance methods of ConfigurationElement, invoked on
		/// EndpointElement.
		/// </summary>
		private static readonly MethodInfo _methodSerializeElement = typeof(ConfigurationElement).GetMethod("SerializeToXmlElement", BindingFlags.NonPublic | BindingFlags.Instance);
		private static readonly MethodInfo _methodDeserializeElement = typeof(ConfigurationElement).GetMethod("DeserializeElement", BindingFlags.NonPublic | BindingFlags.Instance);
	}
}
