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
    [System.Xml.Serialization.XmlRootAttribute("Parameter", Namespace="http://CommonComponents/Templates/Templates.xsd", IsNullable=false)]
    public class TemplateAdvancedParameterType : TemplateSimpleParameterType
    {
        protected internal ITypedDataContextItem<string> fieldinName;

        public TemplateAdvancedParameterType()
        {
            this.fieldinName = internalEntities.Add<string>("TemplateAdvancedParameterType.inName");
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string inName
        {
            get { return fieldinName.ContextItemValue; }
            set { fieldinName.ContextItemValue = value; }
        }
    }
}
