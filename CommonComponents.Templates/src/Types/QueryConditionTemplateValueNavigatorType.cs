namespace CommonComponents.Templates.Types {
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateValueNavigatorType : QueryConditionTemplateValueTemplateType {
        
         protected internal ITypedDataContextItem<string> fieldrequestName;

        public QueryConditionTemplateValueNavigatorType() {
            this.fieldrequestName = this.internalEntities.Add<string>("QueryConditionTemplateValueNavigatorType.requestName");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string requestName {
            get {
                return this.fieldrequestName.ContextItemValue;
            }
            set {
                this.fieldrequestName.ContextItemValue = value;
            }
        }
    }
}
