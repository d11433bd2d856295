namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.ComponentModel;
	using System.CodeDom.Compiler;
	
	[XmlType(TypeName="QuerySelectJoinType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QuerySelectJoinType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<QuerySelectDataSourceType> fieldItem;
		
		protected internal ITypedDataContextItem<string> fieldOn;
		
		protected internal ITypedDataContextItem<string> fieldmode;
		
		protected DcEntityCollection internalEntities;
		
		public QuerySelectJoinType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldmode = internalEntities.Add<string>("QuerySelectJoinType.mode");
			fieldOn = internalEntities.Add<string>("QuerySelectJoinType.On");
			fieldItem = internalEntities.Add<QuerySelectDataSourceType>("QuerySelectJoinType.Item");
			
			this.mode = "inner";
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
		
		public virtual string On
		{
			get
			{
				return this.fieldOn.ContextItemValue;
			}
			set
			{
				this.fieldOn.ContextItemValue = value;
			}
		}
		
		[DefaultValue("inner")]
		[XmlAttribute()]
		public virtual string mode
		{
			get
			{
				return this.fieldmode.ContextItemValue;
			}
			set
			{
				this.fieldmode.ContextItemValue = value;
			}
		}
	}
}
