namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	
	[XmlType(TypeName="QuerySelectFilterType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QuerySelectFilterType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<List<string>> fieldExpression;
		
		protected DcEntityCollection internalEntities;
		
		public QuerySelectFilterType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldExpression = internalEntities.Add<List<string>>("QuerySelectFilterType.Expression");
		}
		
		[XmlIgnore()]
		public virtual IDataContext InternalContext
		{
			get
			{
				return internalEntities;
			}
		}
		
		[XmlElement("Expression")]
		public virtual List<string> Expression
		{
			get
			{
				return this.fieldExpression.ContextItemValue;
			}
			set
			{
				this.fieldExpression.ContextItemValue = value;
			}
		}
	}
}
