namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.ComponentModel;
	using System.CodeDom.Compiler;
	
	[XmlType(TypeName="QuerySelectFromType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QuerySelectFromType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<QuerySelectDataSourceType> fieldItem;
		
		protected DcEntityCollection internalEntities;
		
		public QuerySelectFromType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldItem = internalEntities.Add<QuerySelectDataSourceType>("QuerySelectFromType.Item");
		}
		
		[XmlIgnore()]
		public virtual IDataContext InternalContext
		{
			get
			{
				return internalEntities;
			}
		}
		
		[XmlElement("Table", typeof(QuerySelectDsTableType))]
		[XmlElement("InlineSelect", typeof(QuerySelectDsSelectType))]
		public virtual QuerySelectDataSourceType Item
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
