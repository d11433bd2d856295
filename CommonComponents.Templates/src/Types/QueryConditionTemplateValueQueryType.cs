namespace CommonComponents.Templates.Types {
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateValueQueryType : QueryConditionTemplateValueTemplateType {
        
         protected internal ITypedDataContextItem<string> fieldpresentationReference;

        public QueryConditionTemplateValueQueryType() {
            this.fieldpresentationReference = this.internalEntities.Add<string>("QueryConditionTemplateValueQueryType.presentationReference");
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string presentationReference {
            get {
                return this.fieldpresentationReference.ContextItemValue;
            }
            set {
                this.fieldpresentationReference.ContextItemValue = value;
            }
        }
    }
}
