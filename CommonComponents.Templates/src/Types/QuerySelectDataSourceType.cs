namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	
	[XmlType(TypeName="QuerySelectDataSourceType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[XmlInclude(typeof(QuerySelectDsTableType))]
	[XmlInclude(typeof(QuerySelectDsSelectType))]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QuerySelectDataSourceType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<string> fieldalias;
		
		protected internal ITypedDataContextItem<string> fieldoption;
		
		protected DcEntityCollection internalEntities;
		
		public QuerySelectDataSourceType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldoption = internalEntities.Add<string>("QuerySelectDataSourceType.option");
			fieldalias = internalEntities.Add<string>("QuerySelectDataSourceType.alias");
		}
		
		[XmlIgnore()]
		public virtual IDataContext InternalContext
		{
			get
			{
				return internalEntities;
			}
		}
		
		[XmlAttribute()]
		public virtual string alias
		{
			get
			{
				return this.fieldalias.ContextItemValue;
			}
			set
			{
				this.fieldalias.ContextItemValue = value;
			}
		}
		
		[XmlAttribute()]
		public virtual string option
		{
			get
			{
				return this.fieldoption.ContextItemValue;
			}
			set
			{
				this.fieldoption.ContextItemValue = value;
			}
		}
	}
}
