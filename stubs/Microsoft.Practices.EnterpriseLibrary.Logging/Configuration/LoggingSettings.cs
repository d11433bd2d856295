// Stand-in for Enterprise Library 3.x Logging's configuration (Microsoft.Practices.EnterpriseLibrary.Logging.
// Configuration): the loggingConfiguration section with its formatters, custom trace listeners and category sources,
//   <loggingConfiguration defaultCategory="General">
//     <listeners><add name="" type="listener type" formatter="" (attributes handed to the listener) /></listeners>
//     <formatters><add name="" type="formatter type" (attributes of the formatter's configuration class) /></formatters>
//     <categorySources><add name="General" switchValue="All"><listeners><add name="" /></listeners></add></categorySources>
//   </loggingConfiguration>
// A formatter is read with the configuration class that its type names by [ConfigurationElementType].
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    public class LoggingSettings : ConfigurationSection
    {
        public const string SectionName = "loggingConfiguration";

        private readonly List<FormatterData> formatters = new List<FormatterData>();
        private readonly List<CustomTraceListenerData> traceListeners = new List<CustomTraceListenerData>();
        private readonly List<TraceSourceData> traceSources = new List<TraceSourceData>();

        public string DefaultCategory { get; private set; }
        public IList<FormatterData> Formatters { get { return formatters; } }
        public IList<CustomTraceListenerData> TraceListeners { get { return traceListeners; } }
        public IList<TraceSourceData> TraceSources { get { return traceSources; } }

        protected override void DeserializeSection(XmlReader reader)
        {
            // Only defaultCategory, formatters, listeners and categorySources are read in this
            // stub; Enterprise Library's section also holds log filters and special sources, which
            // are left unread here.
            XElement section = XElement.Load(reader);
            DefaultCategory = (string)section.Attribute("defaultCategory");
            foreach (XElement add in Adds(section, "formatters"))
            {
                Type formatterType = Type.GetType((string)add.Attribute("type"), true);
                ConfigurationElementTypeAttribute elementType = (ConfigurationElementTypeAttribute)Attribute.GetCustomAttribute(formatterType, typeof(ConfigurationElementTypeAttribute));
                if (elementType == null)
                    throw new ConfigurationErrorsException("The formatter type " + formatterType.FullName + " names no configuration class.");
                FormatterData data = (FormatterData)Activator.CreateInstance(elementType.ConfigurationType);
                data.Read(add);
                formatters.Add(data);
            }
            foreach (XElement add in Adds(section, "listeners"))
            {
                // Every listener is read as CustomTraceListenerData in this stub, and
                // listenerDataType is only exposed, never used to choose a class; Enterprise
                // Library reads each listener with the configuration class that its
                // listenerDataType attribute names.
                CustomTraceListenerData data = new CustomTraceListenerData();
                data.Read(add);
                traceListeners.Add(data);
            }
            foreach (XElement add in Adds(section, "categorySources"))
            {
                TraceSourceData data = new TraceSourceData((string)add.Attribute("name"),
                    (SourceLevels)Enum.Parse(typeof(SourceLevels), (string)add.Attribute("switchValue") ?? "All"));
                foreach (XElement listener in Adds(add, "listeners"))
                    data.Listeners.Add((string)listener.Attribute("name"));
                traceSources.Add(data);
            }
        }

        private static IEnumerable<XElement> Adds(XElement parent, string collection)
        {
            XElement element = parent.Element(collection);
            return element == null ? new XElement[0] : element.Elements("add");
        }
    }

    public class FormatterData : NameTypeConfigurationElement
    {
        public FormatterData()
        {
        }

        public FormatterData(string name, Type formatterType)
            : base(name, formatterType)
        {
        }

        internal void Read(XElement element)
        {
            using (XmlReader reader = element.CreateReader())
            {
                reader.MoveToContent();
                DeserializeElement(reader, false);
            }
        }
    }

    /// <summary>A listener of the listener's own type; the attributes it does not declare go to the listener's Attributes.</summary>
    public class CustomTraceListenerData : NameTypeConfigurationElement
    {
        private readonly NameValueCollection attributes = new NameValueCollection();

        [ConfigurationProperty("formatter")]
        public string Formatter
        {
            get { return (string)this["formatter"]; }
        }

        [ConfigurationProperty("listenerDataType")]
        public string ListenerDataTypeName
        {
            get { return (string)this["listenerDataType"]; }
        }

        public NameValueCollection Attributes
        {
            get { return attributes; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            attributes.Add(name, value);
            return true;
        }

        internal void Read(XElement element)
        {
            using (XmlReader reader = element.CreateReader())
            {
                reader.MoveToContent();
                DeserializeElement(reader, false);
            }
        }
    }

    /// <summary>A category: the severities it lets through and the names of its listeners.</summary>
    public class TraceSourceData
    {
        private readonly List<string> listeners = new List<string>();

        public TraceSourceData(string name, SourceLevels level)
        {
            Name = name;
            Level = level;
        }

        public string Name { get; private set; }
        public SourceLevels Level { get; private set; }
        public IList<string> Listeners { get { return listeners; } }
    }
}
