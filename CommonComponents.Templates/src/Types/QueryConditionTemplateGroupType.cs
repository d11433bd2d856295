namespace CommonComponents.Templates.Types {
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateGroupType : IDataContextContainer {
        
         protected internal ITypedDataContextItem<string> fieldfunction;
         protected internal ITypedDataContextItem<string> fieldfunctions;

        protected DcEntityCollection internalEntities;

        public QueryConditionTemplateGroupType() {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldfunctions = this.internalEntities.Add<string>("QueryConditionTemplateGroupType.functions");
            this.fieldfunction = this.internalEntities.Add<string>("QueryConditionTemplateGroupType.function");
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public virtual IDataContext InternalContext {
            get {
                return this.internalEntities;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string function {
            get {
                return this.fieldfunction.ContextItemValue;
            }
            set {
                this.fieldfunction.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string functions {
            get {
                return this.fieldfunctions.ContextItemValue;
            }
            set {
                this.fieldfunctions.ContextItemValue = value;
            }
        }
    }
}
