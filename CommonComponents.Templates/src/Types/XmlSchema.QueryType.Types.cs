namespace CommonComponents.Templates.Types{
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class QuerySelectAttributeTopType: CommonComponents.Shared.IDataContextContainer
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldexpression;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string expression
        {
            get
            {
                return this.fieldexpression.ContextItemValue;
            }
            set
            {
                this.fieldexpression.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldenabled;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string enabled
        {
            get
            {
                return this.fieldenabled.ContextItemValue;
            }
            set
            {
                this.fieldenabled.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<bool> fieldpercent;

        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual bool percent
        {
            get
            {
                return this.fieldpercent.ContextItemValue;
            }
            set
            {
                this.fieldpercent.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<bool> fieldwithTies;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public virtual bool withTies
        {
            get
            {
                return this.fieldwithTies.ContextItemValue;
            }
            set
            {
                this.fieldwithTies.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext
        {
            get
            {
                return this.internalEntities;
            }
        }

        protected CommonComponents.Shared.DcEntityCollection internalEntities;

        public QuerySelectAttributeTopType()
        {
            internalEntities = new CommonComponents.Shared.DcEntityCollection(this);
            fieldwithTies = internalEntities.Add<bool>("QuerySelectAttributeTopType.withTies");
            fieldpercent = internalEntities.Add<bool>("QuerySelectAttributeTopType.percent");
            fieldenabled = internalEntities.Add<string>("QuerySelectAttributeTopType.enabled");
            fieldexpression = internalEntities.Add<string>("QuerySelectAttributeTopType.expression");
            this.percent = false;
            this.withTies = false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class QuerySelectAttributeListType: CommonComponents.Shared.IDataContextContainer
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<QuerySelectAttributeTopType> fieldTop;

        public virtual QuerySelectAttributeTopType Top
        {
            get
            {
                return this.fieldTop.ContextItemValue;
            }
            set
            {
                this.fieldTop.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<QuerySelectAttributeDistinctType> fieldDistinct;

        public virtual QuerySelectAttributeDistinctType Distinct
        {
            get
            {
                return this.fieldDistinct.ContextItemValue;
            }
            set
            {
                this.fieldDistinct.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldname;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string name
        {
            get
            {
                return this.fieldname.ContextItemValue;
            }
            set
            {
                this.fieldname.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<int> fieldtimeout;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual int timeout
        {
            get
            {
                return this.fieldtimeout.ContextItemValue;
            }
            set
            {
                this.fieldtimeout.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<bool> fieldtimeoutSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual bool timeoutSpecified
        {
            get
            {
                return this.fieldtimeoutSpecified.ContextItemValue;
            }
            set
            {
                this.fieldtimeoutSpecified.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext
        {
            get
            {
                return this.internalEntities;
            }
        }

        protected CommonComponents.Shared.DcEntityCollection internalEntities;

        public QuerySelectAttributeListType()
        {
            internalEntities = new CommonComponents.Shared.DcEntityCollection(this);
            fieldtimeoutSpecified = internalEntities.Add<bool>("QuerySelectAttributeListType.timeoutSpecified");
            fieldtimeout = internalEntities.Add<int>("QuerySelectAttributeListType.timeout");
            fieldname = internalEntities.Add<string>("QuerySelectAttributeListType.name");
            fieldDistinct = internalEntities.Add<QuerySelectAttributeDistinctType>("QuerySelectAttributeListType.Distinct");
            fieldTop = internalEntities.Add<QuerySelectAttributeTopType>("QuerySelectAttributeListType.Top");
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class QuerySqlParameterType: TemplateSimpleParameterType
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldsqlDbType;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string sqlDbType
        {
            get
            {
                return this.fieldsqlDbType.ContextItemValue;
            }
            set
            {
                this.fieldsqlDbType.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<byte> fieldprecision;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual byte precision
        {
            get
            {
                return this.fieldprecision.ContextItemValue;
            }
            set
            {
                this.fieldprecision.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<bool> fieldprecisionSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual bool precisionSpecified
        {
            get
            {
                return this.fieldprecisionSpecified.ContextItemValue;
            }
            set
            {
                this.fieldprecisionSpecified.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<byte> fieldscale;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual byte scale
        {
            get
            {
                return this.fieldscale.ContextItemValue;
            }
            set
            {
                this.fieldscale.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<bool> fieldscaleSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual bool scaleSpecified
        {
            get
            {
                return this.fieldscaleSpecified.ContextItemValue;
            }
            set
            {
                this.fieldscaleSpecified.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<int> fieldsize;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual int size
        {
            get
            {
                return this.fieldsize.ContextItemValue;
            }
            set
            {
                this.fieldsize.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<bool> fieldsizeSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual bool sizeSpecified
        {
            get
            {
                return this.fieldsizeSpecified.ContextItemValue;
            }
            set
            {
                this.fieldsizeSpecified.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fielddirection;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string direction
        {
            get
            {
                return this.fielddirection.ContextItemValue;
            }
            set
            {
                this.fielddirection.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldinName;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string inName
        {
            get
            {
                return this.fieldinName.ContextItemValue;
            }
            set
            {
                this.fieldinName.ContextItemValue = value;
            }
        }

        public QuerySqlParameterType()
        {
            fieldsqlDbType = internalEntities.Add<string>("QuerySqlParameterType.sqlDbType");
            fieldinName = internalEntities.Add<string>("QuerySqlParameterType.inName");
            fielddirection = internalEntities.Add<string>("QuerySqlParameterType.direction");
            fieldsizeSpecified = internalEntities.Add<bool>("QuerySqlParameterType.sizeSpecified");
            fieldsize = internalEntities.Add<int>("QuerySqlParameterType.size");
            fieldscaleSpecified = internalEntities.Add<bool>("QuerySqlParameterType.scaleSpecified");
            fieldscale = internalEntities.Add<byte>("QuerySqlParameterType.scale");
            fieldprecisionSpecified = internalEntities.Add<bool>("QuerySqlParameterType.precisionSpecified");
            fieldprecision = internalEntities.Add<byte>("QuerySqlParameterType.precision");
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class QueryParameterType: TemplateAdvancedParameterType
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<QueryInlineSelectType> fieldInlineSelect;

        public virtual QueryInlineSelectType InlineSelect
        {
            get
            {
                return this.fieldInlineSelect.ContextItemValue;
            }
            set
            {
                this.fieldInlineSelect.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldselectFormat;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string selectFormat
        {
            get
            {
                return this.fieldselectFormat.ContextItemValue;
            }
            set
            {
                this.fieldselectFormat.ContextItemValue = value;
            }
        }

        public QueryParameterType()
        {
            fieldInlineSelect = internalEntities.Add<QueryInlineSelectType>("QueryParameterType.InlineSelect");
            fieldselectFormat = internalEntities.Add<string>("QueryParameterType.selectFormat");
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class QueryInlineSelectType : QuerySelectBaseType {
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldCommand;

        public virtual string Command
        {
            get
            {
                return this.fieldCommand.ContextItemValue;
            }
            set
            {
                this.fieldCommand.ContextItemValue = value;
            }
        }

        public QueryInlineSelectType() {
            fieldCommand = internalEntities.Add<string>("QueryInlineSelectType.Command");
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class QuerySelectType : QuerySelectBaseType {
        protected internal CommonComponents.Shared.ITypedDataContextItem<QuerySelectAttributeListType> fieldAttributes;

        public virtual QuerySelectAttributeListType Attributes
        {
            get
            {
                return this.fieldAttributes.ContextItemValue;
            }
            set
            {
                this.fieldAttributes.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QuerySelectColumnType>> fieldColumns;

        [System.Xml.Serialization.XmlArrayItemAttribute("Column", IsNullable=false)]
        public virtual System.Collections.Generic.List<QuerySelectColumnType> Columns
        {
            get
            {
                return this.fieldColumns.ContextItemValue;
            }
            set
            {
                this.fieldColumns.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<QuerySelectFromType> fieldFrom;

        public virtual QuerySelectFromType From
        {
            get
            {
                return this.fieldFrom.ContextItemValue;
            }
            set
            {
                this.fieldFrom.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QuerySelectJoinType>> fieldJoin;

        [System.Xml.Serialization.XmlElementAttribute("Join")]
        public virtual System.Collections.Generic.List<QuerySelectJoinType> Join
        {
            get
            {
                return this.fieldJoin.ContextItemValue;
            }
            set
            {
                this.fieldJoin.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QuerySelectFilterType>> fieldWhere;

        [System.Xml.Serialization.XmlElementAttribute("Where")]
        public virtual System.Collections.Generic.List<QuerySelectFilterType> Where
        {
            get
            {
                return this.fieldWhere.ContextItemValue;
            }
            set
            {
                this.fieldWhere.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QueryConditionOrderType>> fieldOrder;

        [System.Xml.Serialization.XmlElementAttribute("Order")]
        public virtual System.Collections.Generic.List<QueryConditionOrderType> Order
        {
            get
            {
                return this.fieldOrder.ContextItemValue;
            }
            set
            {
                this.fieldOrder.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QueryConditionGroupType>> fieldGroup;

        [System.Xml.Serialization.XmlElementAttribute("Group")]
        public virtual System.Collections.Generic.List<QueryConditionGroupType> Group
        {
            get
            {
                return this.fieldGroup.ContextItemValue;
            }
            set
            {
                this.fieldGroup.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QuerySelectFilterType>> fieldHaving;

        [System.Xml.Serialization.XmlElementAttribute("Having")]
        public virtual System.Collections.Generic.List<QuerySelectFilterType> Having
        {
            get
            {
                return this.fieldHaving.ContextItemValue;
            }
            set
            {
                this.fieldHaving.ContextItemValue = value;
            }
        }

        public QuerySelectType() {
            fieldAttributes = internalEntities.Add<QuerySelectAttributeListType>("QuerySelectType.Attributes");
            fieldHaving = internalEntities.Add<System.Collections.Generic.List<QuerySelectFilterType>>("QuerySelectType.Having");
            fieldGroup = internalEntities.Add<System.Collections.Generic.List<QueryConditionGroupType>>("QuerySelectType.Group");
            fieldOrder = internalEntities.Add<System.Collections.Generic.List<QueryConditionOrderType>>("QuerySelectType.Order");
            fieldWhere = internalEntities.Add<System.Collections.Generic.List<QuerySelectFilterType>>("QuerySelectType.Where");
            fieldJoin = internalEntities.Add<System.Collections.Generic.List<QuerySelectJoinType>>("QuerySelectType.Join");
            fieldFrom = internalEntities.Add<QuerySelectFromType>("QuerySelectType.From");
            fieldColumns = internalEntities.Add<System.Collections.Generic.List<QuerySelectColumnType>>("QuerySelectType.Columns");
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("QueryTemplateContainer", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd", IsNullable=false)]
    public class QueryTemplateContainerType: TemplateContainerType
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<QueryType> fieldQuery;

        public virtual QueryType Query
        {
            get
            {
                return this.fieldQuery.ContextItemValue;
            }
            set
            {
                this.fieldQuery.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fielddalModule;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string dalModule
        {
            get
            {
                return this.fielddalModule.ContextItemValue;
            }
            set
            {
                this.fielddalModule.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fielddalScheme;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string dalScheme
        {
            get
            {
                return this.fielddalScheme.ContextItemValue;
            }
            set
            {
                this.fielddalScheme.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fielddalObject;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string dalObject
        {
            get
            {
                return this.fielddalObject.ContextItemValue;
            }
            set
            {
                this.fielddalObject.ContextItemValue = value;
            }
        }

        public QueryTemplateContainerType()
        {
            fieldQuery = internalEntities.Add<QueryType>("QueryTemplateContainerType.Query");
            fielddalObject = internalEntities.Add<string>("QueryTemplateContainerType.dalObject");
            fielddalScheme = internalEntities.Add<string>("QueryTemplateContainerType.dalScheme");
            fielddalModule = internalEntities.Add<string>("QueryTemplateContainerType.dalModule");
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class QueryType : TemplateType {
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QueryParameterType>> fieldParameters;

        [System.Xml.Serialization.XmlArrayItemAttribute("Parameter", IsNullable=false)]
        public virtual System.Collections.Generic.List<QueryParameterType> Parameters
        {
            get
            {
                return this.fieldParameters.ContextItemValue;
            }
            set
            {
                this.fieldParameters.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fielddefaultSelect;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string defaultSelect
        {
            get
            {
                return this.fielddefaultSelect.ContextItemValue;
            }
            set
            {
                this.fielddefaultSelect.ContextItemValue = value;
            }
        }

        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QuerySelectBaseType>> fieldItems;

        [System.Xml.Serialization.XmlElementAttribute("Select", typeof(QuerySelectType))]
        [System.Xml.Serialization.XmlElementAttribute("InlineSelect", typeof(QueryInlineSelectType))]
        public virtual System.Collections.Generic.List<QuerySelectBaseType> Items
        {
            get
            {
                return this.fieldItems.ContextItemValue;
            }
            set
            {
                this.fieldItems.ContextItemValue = value;
            }
        }

        public QueryType() {
            fieldParameters = internalEntities.Add<System.Collections.Generic.List<QueryParameterType>>("QueryType.Parameters");
            fielddefaultSelect = internalEntities.Add<string>("QueryType.defaultSelect");
            fieldItems = internalEntities.Add<System.Collections.Generic.List<QuerySelectBaseType>>("QueryType.Items");
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("QueryConditionDescriptionList", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd", IsNullable=false)]
    public class QueryConditionDescriptionListType: CommonComponents.Shared.IDataContextContainer
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<QueryConditionDescriptionBaseType>> fieldItems;

        [System.Xml.Serialization.XmlElementAttribute("NoCondition", typeof(QueryConditionDescriptionBaseType))]
        [System.Xml.Serialization.XmlElementAttribute("ConditionDescription", typeof(QueryConditionDescriptionType))]
        public virtual System.Collections.Generic.List<QueryConditionDescriptionBaseType> Items
        {
            get
            {
                return this.fieldItems.ContextItemValue;
            }
            set
            {
                this.fieldItems.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext
        {
            get
            {
                return this.internalEntities;
            }
        }

        protected CommonComponents.Shared.DcEntityCollection internalEntities;

        public QueryConditionDescriptionListType()
        {
            internalEntities = new CommonComponents.Shared.DcEntityCollection(this);
            fieldItems = internalEntities.Add<System.Collections.Generic.List<QueryConditionDescriptionBaseType>>("QueryConditionDescriptionListType.Items");
        }
    }
}
