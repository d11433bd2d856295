namespace CommonComponents.Templates.Types {
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateOrderType : IDataContextContainer {
        
         protected internal ITypedDataContextItem<string> fielddirection;
         protected internal ITypedDataContextItem<string> fielddirections;

        protected DcEntityCollection internalEntities;

        public QueryConditionTemplateOrderType() {
            this.internalEntities = new DcEntityCollection(this);
            this.fielddirections = this.internalEntities.Add<string>("QueryConditionTemplateOrderType.directions");
            this.fielddirection = this.internalEntities.Add<string>("QueryConditionTemplateOrderType.direction");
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
        public virtual string direction {
            get {
                return this.fielddirection.ContextItemValue;
            }
            set {
                this.fielddirection.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string directions {
            get {
                return this.fielddirections.ContextItemValue;
            }
            set {
                this.fielddirections.ContextItemValue = value;
            }
        }
    }
}
