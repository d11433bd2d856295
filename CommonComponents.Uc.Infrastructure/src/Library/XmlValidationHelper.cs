/*
 * Deserializes an XML string into TRootElement while validating it against an XSD embedded as a
 * resource in this assembly. GetValidatingReader loads the schema under the given target namespace
 * URI. DeserializeXml reads through that reader, so any schema violation surfaces as an exception
 * during deserialization.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

namespace CommonComponents.Uc.Infrastructure.Library
{
	internal static class XmlValidationHelper
	{
		public static TRootElement DeserializeXml<TRootElement>(string xml, string xsdResourceName, string schemaUri)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(TRootElement));
			using (XmlReader xmlReader = GetValidatingReader(xml, xsdResourceName, schemaUri))
				return (TRootElement) serializer.Deserialize(xmlReader);
		}

		public static XmlReader GetValidatingReader(string xml, string xsdResourceName, string schemaUri)
		{
			// The resource name is this class's namespace, a dot, then xsdResourceName; for
			// "Config.xsd" that gives "CommonComponents.Uc.Infrastructure.Library.Config.xsd".
			Stream xsdStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
				string.Format("{1}.{0}", xsdResourceName, typeof(XmlValidationHelper).Namespace));
			XmlReader reader = new XmlTextReader(xsdStream);
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.Schemas.Add(schemaUri, reader);
			// Schemas.Add reads the whole schema, so the stream can be closed before any XML is
			// read.
			xsdStream.Dispose();
			settings.ValidationType = ValidationType.Schema;
			StringReader stringReader = new StringReader(xml);
			XmlReader xmlReader = XmlReader.Create(stringReader, settings);
			return xmlReader;
		}
	}
}
