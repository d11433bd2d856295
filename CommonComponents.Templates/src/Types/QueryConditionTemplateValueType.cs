namespace CommonComponents.Templates.Types {
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateValueKeyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateValueTemplateType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateValueListType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateValueContextType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateValueColumnType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateValueConstantType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateValueNavigatorType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateValueQueryType))]
    public class QueryConditionTemplateValueType : IDataContextContainer {
        
         protected DcEntityCollection internalEntities;

        public QueryConditionTemplateValueType() {
            this.internalEntities = new DcEntityCollection(this);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public virtual IDataContext InternalContext {
            get {
                return this.internalEntities;
            }
        }
    }
}
