namespace CommonComponents.Templates.Types {
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplatePresenterType : IDataContextContainer {
        
         protected internal ITypedDataContextItem<string> fieldpresenterType;

        protected DcEntityCollection internalEntities;

        public QueryConditionTemplatePresenterType() {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldpresenterType = this.internalEntities.Add<string>("QueryConditionTemplatePresenterType.presenterType");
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
        public virtual string presenterType {
            get {
                return this.fieldpresenterType.ContextItemValue;
            }
            set {
                this.fieldpresenterType.ContextItemValue = value;
            }
        }
    }
}
