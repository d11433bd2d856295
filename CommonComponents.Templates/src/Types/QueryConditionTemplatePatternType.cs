namespace CommonComponents.Templates.Types {
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplatePatternType : IDataContextContainer {
        
         protected internal ITypedDataContextItem<QueryConditionTemplatePresenterType> fieldPresenter;
        protected internal ITypedDataContextItem<string> fieldDescription;
        protected internal ITypedDataContextItem<QueryConditionPatternProduceType> fieldItem;
        protected internal ITypedDataContextItem<QueryConditionTemplateFilterType> fieldWhere;
        protected internal ITypedDataContextItem<QueryConditionTemplateOrderType> fieldOrder;
        protected internal ITypedDataContextItem<QueryConditionTemplateGroupType> fieldGroup;
        
        protected internal ITypedDataContextItem<QueryConditionTemplateFilterType> fieldHaving;
        protected internal ITypedDataContextItem<string> fieldname;
        
        protected internal ITypedDataContextItem<string> fieldpatternType;
        
        protected internal ITypedDataContextItem<string> fieldtype;
        
        protected internal ITypedDataContextItem<string> fieldconverter;
        
        protected internal ITypedDataContextItem<string> fieldufName;
        
        protected internal ITypedDataContextItem<string> fieldufGroup;

        protected DcEntityCollection internalEntities;

        public QueryConditionTemplatePatternType() {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldufGroup = this.internalEntities.Add<string>("QueryConditionTemplatePatternType.ufGroup");
            this.fieldufName = this.internalEntities.Add<string>("QueryConditionTemplatePatternType.ufName");
            this.fieldconverter = this.internalEntities.Add<string>("QueryConditionTemplatePatternType.converter");
            this.fieldtype = this.internalEntities.Add<string>("QueryConditionTemplatePatternType.type");
            this.fieldpatternType = this.internalEntities.Add<string>("QueryConditionTemplatePatternType.patternType");
            this.fieldname = this.internalEntities.Add<string>("QueryConditionTemplatePatternType.name");
            this.fieldHaving = this.internalEntities.Add<QueryConditionTemplateFilterType>("QueryConditionTemplatePatternType.Having");
            this.fieldGroup = this.internalEntities.Add<QueryConditionTemplateGroupType>("QueryConditionTemplatePatternType.Group");
            this.fieldOrder = this.internalEntities.Add<QueryConditionTemplateOrderType>("QueryConditionTemplatePatternType.Order");
            this.fieldWhere = this.internalEntities.Add<QueryConditionTemplateFilterType>("QueryConditionTemplatePatternType.Where");
            this.fieldItem = this.internalEntities.Add<QueryConditionPatternProduceType>("QueryConditionTemplatePatternType.Item");
            this.fieldDescription = this.internalEntities.Add<string>("QueryConditionTemplatePatternType.Description");
            this.fieldPresenter = this.internalEntities.Add<QueryConditionTemplatePresenterType>("QueryConditionTemplatePatternType.Presenter");
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public virtual IDataContext InternalContext {
            get {
                return this.internalEntities;
            }
        }
        
        /// <remarks/>
        public virtual QueryConditionTemplatePresenterType Presenter {
            get {
                return this.fieldPresenter.ContextItemValue;
            }
            set {
                this.fieldPresenter.ContextItemValue = value;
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
        [System.Xml.Serialization.XmlElementAttribute("Column", typeof(QueryConditionTemplateColumnType))]
        [System.Xml.Serialization.XmlElementAttribute("Parameter", typeof(QueryConditionTemplateParameterType))]
        public virtual QueryConditionPatternProduceType Item {
            get {
                return this.fieldItem.ContextItemValue;
            }
            set {
                this.fieldItem.ContextItemValue = value;
            }
        }

        /// <remarks/>
        public virtual QueryConditionTemplateFilterType Where {
            get {
                return this.fieldWhere.ContextItemValue;
            }
            set {
                this.fieldWhere.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        public virtual QueryConditionTemplateOrderType Order {
            get {
                return this.fieldOrder.ContextItemValue;
            }
            set {
                this.fieldOrder.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        public virtual QueryConditionTemplateGroupType Group {
            get {
                return this.fieldGroup.ContextItemValue;
            }
            set {
                this.fieldGroup.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        public virtual QueryConditionTemplateFilterType Having {
            get {
                return this.fieldHaving.ContextItemValue;
            }
            set {
                this.fieldHaving.ContextItemValue = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string patternType {
            get {
                return this.fieldpatternType.ContextItemValue;
            }
            set {
                this.fieldpatternType.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string type {
            get {
                return this.fieldtype.ContextItemValue;
            }
            set {
                this.fieldtype.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string converter {
            get {
                return this.fieldconverter.ContextItemValue;
            }
            set {
                this.fieldconverter.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string ufName {
            get {
                return this.fieldufName.ContextItemValue;
            }
            set {
                this.fieldufName.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string ufGroup {
            get {
                return this.fieldufGroup.ContextItemValue;
            }
            set {
                this.fieldufGroup.ContextItemValue = value;
            }
        }
    }
}
