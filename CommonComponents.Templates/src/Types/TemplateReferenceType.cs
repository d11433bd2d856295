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
    [XmlInclude(typeof(TemplateLocalRefType))]
    [XmlInclude(typeof(TemplateContainerRefType))]
    [XmlInclude(typeof(TemplateImportDeclarationType))]
    [DesignerCategoryAttribute("code")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public class TemplateReferenceType : IDataContextContainer
    {
        protected internal ITypedDataContextItem<System.String> fieldreference;
        protected DcEntityCollection internalEntities;

        public TemplateReferenceType()
        {
            internalEntities = new DcEntityCollection(this);
            fieldreference = internalEntities.Add<System.String>("TemplateReferenceType.reference");
        }

        [XmlIgnore]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }

        [XmlAttribute()]
        public virtual System.String reference
        {
            get { return fieldreference.ContextItemValue; }
            set { fieldreference.ContextItemValue = value; }
        }
    }
}
