namespace CommonComponents.Templates.Types {
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("QueryConditionTemplateContainer", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd", IsNullable=false)]
    public class QueryConditionTemplateContainerType : TemplateContainerType {
        
         protected internal ITypedDataContextItem<QueryConditionTemplateType> fieldConditionTemplate;

        public QueryConditionTemplateContainerType() {
            this.fieldConditionTemplate = this.internalEntities.Add<QueryConditionTemplateType>("QueryConditionTemplateContainerType.ConditionTemplate");
        }
        
        /// <remarks/>
        public virtual QueryConditionTemplateType ConditionTemplate {
            get {
                return this.fieldConditionTemplate.ContextItemValue;
            }
            set {
                this.fieldConditionTemplate.ContextItemValue = value;
            }
        }
    }
}
