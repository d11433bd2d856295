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
    public class QueryConditionTemplateType : TemplateType {
        
         protected internal ITypedDataContextItem<List<QueryConditionTemplateSelectReferenceType>> fieldSelectReference;

         protected internal ITypedDataContextItem<string> fieldqueryTemplateAddress;

        protected internal ITypedDataContextItem<string> fieldmaxOperationCost;

        public QueryConditionTemplateType() {
            this.fieldSelectReference = this.internalEntities.Add<List<QueryConditionTemplateSelectReferenceType>>("QueryConditionTemplateType.SelectReference");
            this.fieldmaxOperationCost = this.internalEntities.Add<string>("QueryConditionTemplateType.maxOperationCost");
            this.fieldqueryTemplateAddress = this.internalEntities.Add<string>("QueryConditionTemplateType.queryTemplateAddress");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SelectReference")]
        public virtual List<QueryConditionTemplateSelectReferenceType> SelectReference {
            get {
                return this.fieldSelectReference.ContextItemValue;
            }
            set {
                this.fieldSelectReference.ContextItemValue = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string queryTemplateAddress {
            get {
                return this.fieldqueryTemplateAddress.ContextItemValue;
            }
            set {
                this.fieldqueryTemplateAddress.ContextItemValue = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string maxOperationCost {
            get {
                return this.fieldmaxOperationCost.ContextItemValue;
            }
            set {
                this.fieldmaxOperationCost.ContextItemValue = value;
            }
        }
    }
}
