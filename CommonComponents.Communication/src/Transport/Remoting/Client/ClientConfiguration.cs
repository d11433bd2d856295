/*
 * Wraps a ClientChannelElement so it can cross a serialization boundary. GetObjectData writes the
 * element as an XML fragment string under a single key, and the protected serialization
 * constructor parses that string back into a new element. Both directions call non-public
 * ConfigurationElement methods through reflection, and those methods are looked up once and cached
 * in static fields.
 */
using System;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Configuration;
using CommonComponents.Communication.Transport.Remoting.Configuration;

namespace CommonComponents.Communication.Transport.Remoting.Client
{
    [Serializable]
    internal class ClientConfiguration : ISerializable
    {
        /// <summary>
        /// Both the writer and the reader use this key, so changing it on one side only would break
        /// deserialization.
        /// </summary>
        private const string EndPointKey = "ChannelEndpointElement";
        /// <summary>
        /// The formatter calls this constructor and rebuilds EndpointElement from the stored XML
        /// instead of calling the public constructor.
        /// </summary>
        protected ClientConfiguration(SerializationInfo info, StreamingContext context)
        {
            DeserializeClientConfig(info.GetString(EndPointKey));
        }

        /// <summary>
        /// Rejects a null element, so serialization always has an element to write.
        /// </summary>
        public ClientConfiguration(ClientChannelElement endpointElement)
        {
            if (ReferenceEquals(endpointElement, null))
            {
                throw new ArgumentNullException("endpointElement");
            }
            EndpointElement = endpointElement;
        }

        public ClientChannelElement EndpointElement
        {
            get;
            private set;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
           info.AddValue(EndPointKey, SerializeClientConfig());
        }


        /// <summary>
        /// Fragment conformance lets the reader accept a single element with no XML declaration.
        /// The first Read moves the reader onto that element before DeserializeElement parses its
        /// attributes.
        /// </summary>
        private void DeserializeClientConfig(string configData)
        {
            using (TextReader txtReader = new StringReader(configData))
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.ConformanceLevel = ConformanceLevel.Fragment;

                using (XmlReader reader = XmlReader.Create(txtReader, readerSettings))
                {
                    reader.Read();
                    EndpointElement = new ClientChannelElement();
                    _methodDeserializeElement.Invoke(EndpointElement, new object[] { reader, false });
                    reader.Close();
                    txtReader.Close();
                }
            }
        }

        private static readonly MethodInfo _methodSerializeElement = typeof(ConfigurationElement).GetMethod("SerializeToXmlElement", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly MethodInfo _methodDeserializeElement = typeof(ConfigurationElement).GetMethod("DeserializeElement", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// The element is written under the tag "add" into a StringBuilder, using invariant
        /// culture.
        /// </summary>
        private string SerializeClientConfig()
        {
            StringBuilder strBuilder = new StringBuilder();
            XmlTextWriter textWriter = new XmlTextWriter(new StringWriter(strBuilder, CultureInfo.InvariantCulture));

            _methodSerializeElement.Invoke(
                EndpointElement,
                new object[] { textWriter, "add" });

            // Closing flushes the writer, so the builder holds the whole element before it is
            // returned.
            textWriter.Close();
            return strBuilder.ToString();
        }
    }
}
