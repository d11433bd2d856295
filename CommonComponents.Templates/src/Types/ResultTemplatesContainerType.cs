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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/ResultTemplate.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("ResultTemplatesContainer", Namespace="http://CommonComponents/Templates/ResultTemplate.xsd", IsNullable=false)]
    public class ResultTemplatesContainerType : TemplateContainerType
    {
        protected internal ITypedDataContextItem<List<ResultTemplateType>> fieldResultTemplate;
        
        public ResultTemplatesContainerType()
        {
            this.fieldResultTemplate = internalEntities.Add<List<ResultTemplateType>>("ResultTemplatesContainerType.ResultTemplate");
        }

        [System.Xml.Serialization.XmlElementAttribute("ResultTemplate")]
        public virtual List<ResultTemplateType> ResultTemplate
        {
            get { return fieldResultTemplate.ContextItemValue; }
            set { fieldResultTemplate.ContextItemValue = value; }
        }
    }
}
