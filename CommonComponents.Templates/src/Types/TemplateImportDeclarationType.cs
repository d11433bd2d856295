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
    public class TemplateImportDeclarationType : TemplateRefType
    {
        protected internal ITypedDataContextItem<string> fieldns;

        public TemplateImportDeclarationType()
        {
            this.fieldns = internalEntities.Add<string>("TemplateImportDeclarationType.ns");
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string ns
        {
            get { return fieldns.ContextItemValue; }
            set { fieldns.ContextItemValue = value; }
        }

    }
}
