namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.ComponentModel;
	using System.CodeDom.Compiler;
	
	[XmlType(TypeName="QueryConditionGroupType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QueryConditionGroupType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<List<QueryConditionColumnOperandType>> fieldItems;
		
		protected DcEntityCollection internalEntities;
		
		public QueryConditionGroupType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldItems = internalEntities.Add<List<QueryConditionColumnOperandType>>("QueryConditionGroupType.Items");
		}
		
		[XmlIgnore()]
		public virtual IDataContext InternalContext
		{
			get
			{
				return internalEntities;
			}
		}
		
		[XmlElement("Field", typeof(QueryConditionFieldType))]
		[XmlElement("Column", typeof(QueryConditionColumnType))]
		public virtual List<QueryConditionColumnOperandType> Items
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
	}
}
