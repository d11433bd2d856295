namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.ComponentModel;
	using System.CodeDom.Compiler;
	
	[XmlType(TypeName="QueryConditionOrderedItemType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QueryConditionOrderedItemType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<QueryConditionColumnOperandType> fieldItem;
		
		protected internal ITypedDataContextItem<string> fielddirection;
		
		protected internal ITypedDataContextItem<string> fieldpattern;
		
		protected DcEntityCollection internalEntities;
		
		public QueryConditionOrderedItemType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldpattern = internalEntities.Add<string>("QueryConditionOrderedItemType.pattern");
			fielddirection = internalEntities.Add<string>("QueryConditionOrderedItemType.direction");
			fieldItem = internalEntities.Add<QueryConditionColumnOperandType>("QueryConditionOrderedItemType.Item");
			
			this.direction = "ASC";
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
		public virtual QueryConditionColumnOperandType Item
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
		
		[DefaultValue("ASC")]
		[XmlAttribute()]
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
		
		[XmlAttribute()]
		public virtual string pattern
		{
			get
			{
				return this.fieldpattern.ContextItemValue;
			}
			set
			{
				this.fieldpattern.ContextItemValue = value;
			}
		}
	}
}
