// Stand-in for Enterprise Library 3.x Exception Handling's configuration (Microsoft.Practices.EnterpriseLibrary.
// ExceptionHandling.Configuration): the exceptionHandling section,
//   <exceptionHandling><exceptionPolicies><add name="policy"><exceptionTypes>
//     <add name="" type="exception type" postHandlingAction="None|NotifyRethrow|ThrowNewException">
//       <exceptionHandlers><add name="" type="handler type" (attributes handed to the handler) /></exceptionHandlers>
//     </add></exceptionTypes></add></exceptionPolicies></exceptionHandling>
// Handlers are custom handlers: built with the NameValueCollection of their other attributes.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration
{
    public class ExceptionHandlingSettings : ConfigurationSection
    {
        public const string SectionName = "exceptionHandling";

        private readonly Dictionary<string, ExceptionPolicyData> policies = new Dictionary<string, ExceptionPolicyData>();

        public IDictionary<string, ExceptionPolicyData> ExceptionPolicies { get { return policies; } }

        protected override void DeserializeSection(XmlReader reader)
        {
            XElement section = XElement.Load(reader);
            foreach (XElement policyElement in Adds(section, "exceptionPolicies"))
            {
                ExceptionPolicyData policy = new ExceptionPolicyData();
                foreach (XElement typeElement in Adds(policyElement, "exceptionTypes"))
                {
                    ExceptionTypeData entry = new ExceptionTypeData(Type.GetType((string)typeElement.Attribute("type"), true),
                        (PostHandlingAction)Enum.Parse(typeof(PostHandlingAction), (string)typeElement.Attribute("postHandlingAction") ?? "NotifyRethrow"));
                    foreach (XElement handlerElement in Adds(typeElement, "exceptionHandlers"))
                    {
                        // Every handler is read as CustomHandlerData in this stub, whatever its
                        // type, so only handlers built from a NameValueCollection of their
                        // attributes can be configured; Enterprise Library reads each handler with
                        // the configuration class that its type names by
                        // [ConfigurationElementType].
                        CustomHandlerData handler = new CustomHandlerData();
                        using (XmlReader handlerReader = handlerElement.CreateReader())
                        {
                            handlerReader.MoveToContent();
                            handler.Read(handlerReader);
                        }
                        entry.ExceptionHandlers.Add(handler);
                    }
                    policy.ExceptionTypes.Add(entry);
                }
                policies.Add((string)policyElement.Attribute("name"), policy);
            }
        }

        private static IEnumerable<XElement> Adds(XElement parent, string collection)
        {
            XElement element = parent.Element(collection);
            return element == null ? new XElement[0] : element.Elements("add");
        }
    }

    public class ExceptionPolicyData
    {
        private readonly List<ExceptionTypeData> exceptionTypes = new List<ExceptionTypeData>();

        public List<ExceptionTypeData> ExceptionTypes { get { return exceptionTypes; } }
    }

    public class ExceptionTypeData
    {
        private readonly List<CustomHandlerData> handlers = new List<CustomHandlerData>();

        public ExceptionTypeData(Type type, PostHandlingAction postHandlingAction)
        {
            Type = type;
            PostHandlingAction = postHandlingAction;
        }

        public Type Type { get; private set; }
        public PostHandlingAction PostHandlingAction { get; private set; }
        public IList<CustomHandlerData> ExceptionHandlers { get { return handlers; } }
    }

    /// <summary>A handler of its own type; the attributes it does not declare are handed to its constructor.</summary>
    public class CustomHandlerData : NameTypeConfigurationElement
    {
        private readonly NameValueCollection attributes = new NameValueCollection();

        public NameValueCollection Attributes
        {
            get { return attributes; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            attributes.Add(name, value);
            return true;
        }

        internal void Read(XmlReader reader)
        {
            DeserializeElement(reader, false);
        }
    }
}
