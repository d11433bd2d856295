namespace CommonComponents.Templates.Types
{
    using System;
    using System.Xml.Serialization;
    using CommonComponents.Shared;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    public class TemplateLocalRefType : TemplateReferenceType
    {
		protected internal ITypedDataContextItem<string> fieldtemplate;
        
        public TemplateLocalRefType()
        {
            this.fieldtemplate = internalEntities.Add<string>("TemplateLocalRefType.template");
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string template
        {
            get { return fieldtemplate.ContextItemValue; }
            set { fieldtemplate.ContextItemValue = value; }
        }
    }
}
