namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	
	[XmlType(TypeName="QueryConditionOrderType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QueryConditionOrderType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<List<QueryConditionOrderedItemType>> fieldItem;
		
		protected DcEntityCollection internalEntities;
		
		public QueryConditionOrderType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldItem = internalEntities.Add<List<QueryConditionOrderedItemType>>("QueryConditionOrderType.Item");
		}
		
		[XmlIgnore()]
		public virtual IDataContext InternalContext
		{
			get
			{
				return internalEntities;
			}
		}
		
		[XmlElement("Item")]
		public virtual List<QueryConditionOrderedItemType> Item
		{
			get
			{
				return this.fieldItem.ContextItemValue;
			}
			set
			{
				this.fieldItem.ContextItemValue = value;
			}
		}
	}
}
