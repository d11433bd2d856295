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
    [XmlInclude(typeof(TemplateImportDeclarationType))]
    [DesignerCategoryAttribute("code")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public class TemplateRefType : TemplateContainerRefType
    {
        protected internal ITypedDataContextItem<System.String> fieldtemplate;

        public TemplateRefType()
        {
            fieldtemplate = internalEntities.Add<System.String>("TemplateRefType.template");
        }

        [XmlAttribute()]
        public virtual System.String template
        {
            get { return fieldtemplate.ContextItemValue; }
            set { fieldtemplate.ContextItemValue = value; }
        }
    }
}
