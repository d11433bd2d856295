using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using CommonComponents.Templates;    

namespace CommonComponents.Templates.Types
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateValueKeyType : QueryConditionTemplateValueType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldmode;
        
        public QueryConditionTemplateValueKeyType(){
            fieldmode = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionTemplateValueKeyType.mode");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string mode {
            get {
                return this.fieldmode.ContextItemValue;
            }
            set {
                this.fieldmode.ContextItemValue = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateValueColumnType : QueryConditionTemplateValueType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldname;
        
        public QueryConditionTemplateValueColumnType(){
            fieldname = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionTemplateValueColumnType.name");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateValueConstantType : QueryConditionTemplateValueType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<string>> fieldText;
        
        public QueryConditionTemplateValueConstantType(){
            fieldText = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<System.Collections.Generic.List<string>>("QueryConditionTemplateValueConstantType.Text");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public virtual System.Collections.Generic.List<string> Text {
            get {
                return this.fieldText.ContextItemValue;
            }
            set {
                this.fieldText.ContextItemValue = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateFilterType : CommonComponents.Shared.IDataContextContainer {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QueryConditionTemplateValueType>> fieldItems;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldoperation;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldoperations;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldmaxOperationCost;
        
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        
        public QueryConditionTemplateFilterType(){
            internalEntities = new CommonComponents.Shared.DcEntityCollection(this);
            fieldmaxOperationCost = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionTemplateFilterType.maxOperationCost");
            fieldoperations = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionTemplateFilterType.operations");
            fieldoperation = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionTemplateFilterType.operation");
            fieldItems = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<System.Collections.Generic.List<QueryConditionTemplateValueType>>("QueryConditionTemplateFilterType.Items");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext {
            get {
                return this.internalEntities;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Value", typeof(QueryConditionTemplateValueConstantType))]
        [System.Xml.Serialization.XmlElementAttribute("Column", typeof(QueryConditionTemplateValueColumnType))]
        [System.Xml.Serialization.XmlElementAttribute("Query", typeof(QueryConditionTemplateValueQueryType))]
        [System.Xml.Serialization.XmlElementAttribute("Key", typeof(QueryConditionTemplateValueKeyType))]
        [System.Xml.Serialization.XmlElementAttribute("List", typeof(QueryConditionTemplateValueListType))]
        [System.Xml.Serialization.XmlElementAttribute("Context", typeof(QueryConditionTemplateValueContextType))]
        [System.Xml.Serialization.XmlElementAttribute("Navigator", typeof(QueryConditionTemplateValueNavigatorType))]
        public virtual System.Collections.Generic.List<QueryConditionTemplateValueType> Items {
            get {
                return this.fieldItems.ContextItemValue;
            }
            set {
                this.fieldItems.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string operation {
            get {
                return this.fieldoperation.ContextItemValue;
            }
            set {
                this.fieldoperation.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string operations {
            get {
                return this.fieldoperations.ContextItemValue;
            }
            set {
                this.fieldoperations.ContextItemValue = value;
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateParameterType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionTemplateColumnType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionPatternProduceType : CommonComponents.Shared.IDataContextContainer {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldname;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldlist;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldcontext;
        
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        
        public QueryConditionPatternProduceType(){
            internalEntities = new CommonComponents.Shared.DcEntityCollection(this);
            fieldcontext = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionPatternProduceType.context");
            fieldlist = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionPatternProduceType.list");
            fieldname = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionPatternProduceType.name");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext {
            get {
                return this.internalEntities;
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
        public virtual string list {
            get {
                return this.fieldlist.ContextItemValue;
            }
            set {
                this.fieldlist.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string context {
            get {
                return this.fieldcontext.ContextItemValue;
            }
            set {
                this.fieldcontext.ContextItemValue = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateParameterType : QueryConditionPatternProduceType {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionTemplateColumnType : QueryConditionPatternProduceType {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionHavingType : CommonComponents.Shared.IDataContextContainer {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QueryConditionType>> fieldCondition;
        
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        
        public QueryConditionHavingType(){
            internalEntities = new CommonComponents.Shared.DcEntityCollection(this);
            fieldCondition = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<System.Collections.Generic.List<QueryConditionType>>("QueryConditionHavingType.Condition");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext {
            get {
                return this.internalEntities;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Condition")]
        public virtual System.Collections.Generic.List<QueryConditionType> Condition {
            get {
                return this.fieldCondition.ContextItemValue;
            }
            set {
                this.fieldCondition.ContextItemValue = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionType : CommonComponents.Shared.IDataContextContainer {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<QueryConditionColumnOperandType> fieldItem;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<QueryConditionOperationType> fieldOperation;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldpattern;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldtype;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldcoupling;
        
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        
        public QueryConditionType(){
            internalEntities = new CommonComponents.Shared.DcEntityCollection(this);
            fieldcoupling = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionType.coupling");
            fieldtype = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionType.type");
            fieldpattern = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionType.pattern");
            fieldOperation = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<QueryConditionOperationType>("QueryConditionType.Operation");
            fieldItem = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<QueryConditionColumnOperandType>("QueryConditionType.Item");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext {
            get {
                return this.internalEntities;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Field", typeof(QueryConditionFieldType))]
        [System.Xml.Serialization.XmlElementAttribute("Column", typeof(QueryConditionColumnType))]
        public virtual QueryConditionColumnOperandType Item {
            get {
                return this.fieldItem.ContextItemValue;
            }
            set {
                this.fieldItem.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        public virtual QueryConditionOperationType Operation {
            get {
                return this.fieldOperation.ContextItemValue;
            }
            set {
                this.fieldOperation.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string pattern {
            get {
                return this.fieldpattern.ContextItemValue;
            }
            set {
                this.fieldpattern.ContextItemValue = value;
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
        public virtual string coupling {
            get {
                return this.fieldcoupling.ContextItemValue;
            }
            set {
                this.fieldcoupling.ContextItemValue = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionQueryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionColumnOperandType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionFieldType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionListType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionColumnType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionValueType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionParameterType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionOperandType : CommonComponents.Shared.IDataContextContainer {
        
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        
        public QueryConditionOperandType(){
            internalEntities = new CommonComponents.Shared.DcEntityCollection(this);
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext {
            get {
                return this.internalEntities;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionQueryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionFieldType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionColumnType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionColumnOperandType : QueryConditionOperandType {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionColumnType : QueryConditionColumnOperandType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldname;
        
        public QueryConditionColumnType(){
            fieldname = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionColumnType.name");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionListType : QueryConditionOperandType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldtype;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldname;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldmode;
        
        public QueryConditionListType(){
            fieldtype = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionListType.type");
            fieldmode = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionListType.mode");
            fieldname = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionListType.name");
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
        public virtual string mode {
            get {
                return this.fieldmode.ContextItemValue;
            }
            set {
                this.fieldmode.ContextItemValue = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionParameterType : QueryConditionOperandType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<string>> fieldText;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldname;
        
        public QueryConditionParameterType(){
            fieldText = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<System.Collections.Generic.List<string>>("QueryConditionParameterType.Text");
            fieldname = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionParameterType.name");
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public virtual System.Collections.Generic.List<string> Text {
            get {
                return this.fieldText.ContextItemValue;
            }
            set {
                this.fieldText.ContextItemValue = value;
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionValueType : QueryConditionOperandType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<string>> fieldText;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldtype;
        
        public QueryConditionValueType(){
            fieldText = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<System.Collections.Generic.List<string>>("QueryConditionValueType.Text");
            fieldtype = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionValueType.type");
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public virtual System.Collections.Generic.List<string> Text {
            get {
                return this.fieldText.ContextItemValue;
            }
            set {
                this.fieldText.ContextItemValue = value;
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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionFieldType : QueryConditionColumnOperandType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldtable;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldcolumn;
        
        public QueryConditionFieldType(){
            fieldtable = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionFieldType.table");
            fieldcolumn = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionFieldType.column");
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string table {
            get {
                return this.fieldtable.ContextItemValue;
            }
            set {
                this.fieldtable.ContextItemValue = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string column {
            get {
                return this.fieldcolumn.ContextItemValue;
            }
            set {
                this.fieldcolumn.ContextItemValue = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionQueryType : QueryConditionColumnOperandType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<QueryConditionDescriptionType> fieldConditionDescription;
        
        public QueryConditionQueryType(){
            fieldConditionDescription = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<QueryConditionDescriptionType>("QueryConditionQueryType.ConditionDescription");
        }
        
        /// <remarks/>
        public virtual QueryConditionDescriptionType ConditionDescription {
            get {
                return this.fieldConditionDescription.ContextItemValue;
            }
            set {
                this.fieldConditionDescription.ContextItemValue = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryConditionDescriptionType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public abstract class QueryConditionDescriptionBaseType : CommonComponents.Shared.IDataContextContainer {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldqueryTemplateAddress;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldconditionTemplateAddress;
        
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        
        public QueryConditionDescriptionBaseType(){
            internalEntities = new CommonComponents.Shared.DcEntityCollection(this);
            fieldconditionTemplateAddress = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionDescriptionBaseType.conditionTemplateAddress");
            fieldqueryTemplateAddress = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionDescriptionBaseType.queryTemplateAddress");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext {
            get {
                return this.internalEntities;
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
        public virtual string conditionTemplateAddress {
            get {
                return this.fieldconditionTemplateAddress.ContextItemValue;
            }
            set {
                this.fieldconditionTemplateAddress.ContextItemValue = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionDescriptionType : QueryConditionDescriptionBaseType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QueryConditionSelectDescriptionType>> fieldSelectReference;
        
        public QueryConditionDescriptionType(){
            fieldSelectReference = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<System.Collections.Generic.List<QueryConditionSelectDescriptionType>>("QueryConditionDescriptionType.SelectReference");
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SelectReference")]
        public virtual System.Collections.Generic.List<QueryConditionSelectDescriptionType> SelectReference {
            get {
                return this.fieldSelectReference.ContextItemValue;
            }
            set {
                this.fieldSelectReference.ContextItemValue = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    public class QueryConditionSelectDescriptionType : CommonComponents.Shared.IDataContextContainer {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<QueryConditionTemplateConditionType> fieldCondition;
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldname;
        
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        
        public QueryConditionSelectDescriptionType(){
            internalEntities = new CommonComponents.Shared.DcEntityCollection(this);
            fieldname = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<string>("QueryConditionSelectDescriptionType.name");
            fieldCondition = ((CommonComponents.Shared.DataContextHelper)this.internalEntities).Add<QueryConditionTemplateConditionType>("QueryConditionSelectDescriptionType.Condition");
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext {
            get {
                return this.internalEntities;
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
