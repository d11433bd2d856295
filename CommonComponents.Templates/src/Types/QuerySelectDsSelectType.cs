namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	
	[XmlType(TypeName="QuerySelectDsSelectType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QuerySelectDsSelectType : QuerySelectDataSourceType
	{
		
		protected internal ITypedDataContextItem<string> fieldCommand;
		
		public QuerySelectDsSelectType()
		{
			fieldCommand = internalEntities.Add<string>("QuerySelectDsSelectType.Command");
		}
		
		public virtual string Command
		{
			get
			{
				return this.fieldCommand.ContextItemValue;
			}
			set
			{
				this.fieldCommand.ContextItemValue = value;
			}
		}
	}
}
