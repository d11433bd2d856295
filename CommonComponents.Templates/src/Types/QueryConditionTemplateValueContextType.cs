namespace CommonComponents.Templates.Types {
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateValueContextType : QueryConditionTemplateValueType {
        
         protected internal ITypedDataContextItem<string> fieldname;

        public QueryConditionTemplateValueContextType() {
            this.fieldname = this.internalEntities.Add<string>("QueryConditionTemplateValueContextType.name");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string name {
            get {
                return this.fieldname.ContextItemValue;
            }
            set {
                this.fieldname.ContextItemValue = value;
            }
        }
    }
}
