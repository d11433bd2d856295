namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	
	[XmlType(TypeName="QueryConditionOperationType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QueryConditionOperationType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<List<QueryConditionOperandType>> fieldItems;

		protected internal ITypedDataContextItem<string> fieldname;
		
		protected DcEntityCollection internalEntities;
		
		public QueryConditionOperationType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldname = internalEntities.Add<string>("QueryConditionOperationType.name");
			fieldItems = internalEntities.Add<List<QueryConditionOperandType>>("QueryConditionOperationType.Items");
		}
		
		[XmlIgnore()]
		public virtual IDataContext InternalContext
		{
			get
			{
				return internalEntities;
			}
		}
		
		[XmlElement("Column", typeof(QueryConditionColumnType))]
		[XmlElement("Field", typeof(QueryConditionFieldType))]
		[XmlElement("List", typeof(QueryConditionListType))]
		[XmlElement("Parameter", typeof(QueryConditionParameterType))]
		[XmlElement("Query", typeof(QueryConditionQueryType))]
		[XmlElement("Value", typeof(QueryConditionValueType))]
		public virtual List<QueryConditionOperandType> Items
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
		
		[XmlAttribute()]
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
	}
}
