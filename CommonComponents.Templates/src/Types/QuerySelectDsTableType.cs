namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.ComponentModel;
	using System.CodeDom.Compiler;
	
	[XmlType(TypeName="QuerySelectDsTableType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QuerySelectDsTableType : QuerySelectDataSourceType
	{
		
		protected internal ITypedDataContextItem<string> fieldname;
		
		protected internal ITypedDataContextItem<string> fieldscheme;
		
		public QuerySelectDsTableType()
		{
			fieldname = internalEntities.Add<string>("QuerySelectDsTableType.name");
			fieldscheme = internalEntities.Add<string>("QuerySelectDsTableType.scheme");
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
		
		[XmlAttribute()]
		public virtual string scheme
		{
			get
			{
				return this.fieldscheme.ContextItemValue;
			}
			set
			{
				this.fieldscheme.ContextItemValue = value;
			}
		}
	}
}
