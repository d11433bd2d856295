namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	
	[XmlType(TypeName="QuerySelectAttributeDistinctType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QuerySelectAttributeDistinctType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<string> fieldenabled;
		
		protected DcEntityCollection internalEntities;
		
		public QuerySelectAttributeDistinctType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldenabled = internalEntities.Add<string>("QuerySelectAttributeDistinctType.enabled");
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
	}
}
