namespace CommonComponents.Templates.Types
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using CommonComponents.Shared;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("TemplateTypes", Namespace="http://CommonComponents/Templates/Templates.xsd", IsNullable=false)]
    public class DeclarationsTemplateListType : TemplateContainerType
    {
		protected internal ITypedDataContextItem<List<DeclarationsTemplateType>> fieldTemplates;
        
        public DeclarationsTemplateListType()
        {
            this.fieldTemplates = internalEntities.Add<List<DeclarationsTemplateType>>("DeclarationsTemplateListType.Templates");
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Template", IsNullable=false)]
        public virtual List<DeclarationsTemplateType> Templates
        {
            get { return fieldTemplates.ContextItemValue; }
            set { fieldTemplates.ContextItemValue = value; }
        }
    }
}
