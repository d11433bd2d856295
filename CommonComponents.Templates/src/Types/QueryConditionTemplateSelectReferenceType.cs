namespace CommonComponents.Templates.Types {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateSelectReferenceType : IDataContextContainer {
        
         protected internal ITypedDataContextItem<string> fieldDescription;

         protected internal ITypedDataContextItem<List<QueryConditionTemplatePatternType>> fieldPatterns;

         protected internal ITypedDataContextItem<QueryConditionTemplateConditionType> fieldCondition;

         protected internal ITypedDataContextItem<string> fieldname;

        protected DcEntityCollection internalEntities; 

        public QueryConditionTemplateSelectReferenceType() {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldname = this.internalEntities.Add<string>("QueryConditionTemplateSelectReferenceType.name");
            this.fieldCondition = this.internalEntities.Add<QueryConditionTemplateConditionType>("QueryConditionTemplateSelectReferenceType.Condition");
            this.fieldPatterns = this.internalEntities.Add<List<QueryConditionTemplatePatternType>>("QueryConditionTemplateSelectReferenceType.Patterns");
            this.fieldDescription = this.internalEntities.Add<string>("QueryConditionTemplateSelectReferenceType.Description");
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public virtual IDataContext InternalContext {
            get {
                return this.internalEntities;
            }
        }
        
        /// <remarks/>
        public virtual string Description {
            get {
                return this.fieldDescription.ContextItemValue;
            }
            set {
                this.fieldDescription.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ConditionPattern", IsNullable=false)]
        public virtual List<QueryConditionTemplatePatternType> Patterns {
            get {
                return this.fieldPatterns.ContextItemValue;
            }
            set {
                this.fieldPatterns.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        public virtual QueryConditionTemplateConditionType Condition {
            get {
                return this.fieldCondition.ContextItemValue;
            }
            set {
                this.fieldCondition.ContextItemValue = value;
            }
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
