namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	
	[XmlType(TypeName="QueryConditionWhereType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QueryConditionWhereType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<List<QueryConditionType>> fieldCondition;
		
		protected DcEntityCollection internalEntities;
		
		public QueryConditionWhereType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldCondition = internalEntities.Add<List<QueryConditionType>>("QueryConditionWhereType.Condition");
		}
		
		[XmlIgnore()]
		public virtual IDataContext InternalContext
		{
			get
			{
				return internalEntities;
			}
		}
		
		[XmlElement("Condition")]
		public virtual List<QueryConditionType> Condition
		{
			get
			{
				return this.fieldCondition.ContextItemValue;
			}
			set
			{
				this.fieldCondition.ContextItemValue = value;
			}
		}
	}
}
