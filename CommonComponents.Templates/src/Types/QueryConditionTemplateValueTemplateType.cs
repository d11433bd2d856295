namespace CommonComponents.Templates.Types {
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateValueQueryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateValueNavigatorType))]
    public class QueryConditionTemplateValueTemplateType : QueryConditionTemplateValueType {
        
         protected internal ITypedDataContextItem<string> fieldreference;

         protected internal ITypedDataContextItem<string> fieldselectName;

         protected internal ITypedDataContextItem<string> fieldcolumnName;

        protected internal ITypedDataContextItem<string> fieldcachingResult;

        public QueryConditionTemplateValueTemplateType() {
            this.fieldreference = this.internalEntities.Add<string>("QueryConditionTemplateValueTemplateType.reference");
            this.fieldcachingResult = this.internalEntities.Add<string>("QueryConditionTemplateValueTemplateType.cachingResult");
            this.fieldcolumnName = this.internalEntities.Add<string>("QueryConditionTemplateValueTemplateType.columnName");
            this.fieldselectName = this.internalEntities.Add<string>("QueryConditionTemplateValueTemplateType.selectName");
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string reference {
            get {
                return this.fieldreference.ContextItemValue;
            }
            set {
                this.fieldreference.ContextItemValue = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string selectName {
            get {
                return this.fieldselectName.ContextItemValue;
            }
            set {
                this.fieldselectName.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string columnName {
            get {
                return this.fieldcolumnName.ContextItemValue;
            }
            set {
                this.fieldcolumnName.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string cachingResult {
            get {
                return this.fieldcachingResult.ContextItemValue;
            }
            set {
                this.fieldcachingResult.ContextItemValue = value;
            }
        }
    }
}
