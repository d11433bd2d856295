using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Types
{
    [Serializable]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    [XmlInclude(typeof(TemplateRefType))]
    [XmlInclude(typeof(TemplateImportDeclarationType))]
    [DesignerCategoryAttribute("code")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public class TemplateContainerRefType : TemplateReferenceType
    {
        protected internal ITypedDataContextItem<System.String> fieldcontainer;
        protected internal ITypedDataContextItem<System.String> fieldversion;
        protected internal ITypedDataContextItem<System.String> fieldcontainerType;

        public TemplateContainerRefType()
        {
            fieldcontainer = internalEntities.Add<System.String>("TemplateContainerRefType.container");
            fieldcontainerType = internalEntities.Add<System.String>("TemplateContainerRefType.containerType");
            fieldversion = internalEntities.Add<System.String>("TemplateContainerRefType.version");
        }

        [XmlAttribute()]
        public virtual System.String container
        {
            get { return fieldcontainer.ContextItemValue; }
            set { fieldcontainer.ContextItemValue = value; }
        }

        [XmlAttribute()]
        public virtual System.String version
        {
            get { return fieldversion.ContextItemValue; }
            set { fieldversion.ContextItemValue = value; }
        }

        [XmlAttribute()]
        public virtual System.String containerType
        {
            get { return fieldcontainerType.ContextItemValue; }
            set { fieldcontainerType.ContextItemValue = value; }
        }
    }
}
