namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	
	[XmlType(TypeName="QueryConditionTemplateConditionType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QueryConditionTemplateConditionType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<QueryConditionWhereType> fieldWhere;
		
		protected internal ITypedDataContextItem<QueryConditionOrderType> fieldOrder;
		
		protected internal ITypedDataContextItem<QueryConditionGroupType> fieldGroup;
		
		protected internal ITypedDataContextItem<QueryConditionHavingType> fieldHaving;
		
		protected DcEntityCollection internalEntities;
		
		public QueryConditionTemplateConditionType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldHaving = internalEntities.Add<QueryConditionHavingType>("QueryConditionTemplateConditionType.Having");
			fieldGroup = internalEntities.Add<QueryConditionGroupType>("QueryConditionTemplateConditionType.Group");
			fieldOrder = internalEntities.Add<QueryConditionOrderType>("QueryConditionTemplateConditionType.Order");
			fieldWhere = internalEntities.Add<QueryConditionWhereType>("QueryConditionTemplateConditionType.Where");
		}
		
		[XmlIgnore()]
		public virtual IDataContext InternalContext
		{
			get
			{
				return internalEntities;
			}
		}
		
		public virtual QueryConditionWhereType Where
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
		
		public virtual QueryConditionOrderType Order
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
		
		public virtual QueryConditionGroupType Group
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
		
		public virtual QueryConditionHavingType Having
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
	}
}
