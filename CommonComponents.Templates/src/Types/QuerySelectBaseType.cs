using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Types
{
	/// <summary>
	/// Декларация выборки данных
	/// </summary>
	[GeneratedCodeAttribute( "System.Xml", "2.0.50727.4927" )]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute( "code" )]
	[XmlIncludeAttribute( typeof( QueryInlineSelectType ) )]
	[XmlIncludeAttribute( typeof( QuerySelectType ) )]
	[XmlTypeAttribute( Namespace = "http://CommonComponents/Templates/QueryTemplate.xsd" )]
	public class QuerySelectBaseType : IDataContextContainer
	{
		protected internal ITypedDataContextItem<List<QuerySqlParameterType>> fieldSqlParameter;
		protected internal ITypedDataContextItem<String> fieldname;
		protected internal ITypedDataContextItem<Int32> fieldtimeout;
		protected internal ITypedDataContextItem<Boolean> fieldtimeoutSpecified;
		protected internal ITypedDataContextItem<String> fielddalModule;
		protected internal ITypedDataContextItem<string> fielddalScheme;
		protected internal ITypedDataContextItem<string> fielddalObject;

		internal Guid DynamicSelectId { get { return dynamicSelectId; } }
		private Guid dynamicSelectId = Guid.NewGuid();

		protected DcEntityCollection internalEntities;
		public QuerySelectBaseType()
		{
			internalEntities = new DcEntityCollection( this );

			fielddalObject = ( ( DataContextHelper ) internalEntities ).Add<string>( "QuerySelectBaseType.dalObject" );
			fielddalScheme = ( ( DataContextHelper ) internalEntities ).Add<string>( "QuerySelectBaseType.dalScheme" );
			fielddalModule = ( ( DataContextHelper ) internalEntities ).Add<String>( "QuerySelectBaseType.dalModule" );
			fieldtimeoutSpecified = ( ( DataContextHelper ) internalEntities ).Add<Boolean>( "QuerySelectBaseType.timeoutSpecified" );
			fieldtimeout = ( ( DataContextHelper ) internalEntities ).Add<Int32>( "QuerySelectBaseType.timeout" );
			fieldname = ( ( DataContextHelper ) internalEntities ).Add<String>( "QuerySelectBaseType.name" );
			fieldSqlParameter = ( ( DataContextHelper ) internalEntities ).Add<List<QuerySqlParameterType>>( "QuerySelectBaseType.SqlParameter" );
		}

		#region IDataContext Members
		[XmlIgnore]
		public virtual IDataContext InternalContext
		{
			get { return internalEntities; }
		}
		#endregion

		[XmlElement("SqlParameter")]
		public virtual List<QuerySqlParameterType> SqlParameter
		{
			get
			{
				return fieldSqlParameter.ContextItemValue;
			}
			set
			{
				fieldSqlParameter.ContextItemValue = value;
			}
		}

		[XmlAttribute]
		public virtual String name
		{
			get
			{
				return fieldname.ContextItemValue;
			}
			set
			{
				fieldname.ContextItemValue = value;
			}
		}

		[XmlAttribute]
		public virtual Int32 timeout
		{
			get
			{
				return fieldtimeout.ContextItemValue;
			}
			set
			{
				fieldtimeout.ContextItemValue = value;
			}
		}

		[XmlIgnore]
		public virtual Boolean timeoutSpecified
		{
			get
			{
				return fieldtimeoutSpecified.ContextItemValue;
			}
			set
			{
				fieldtimeoutSpecified.ContextItemValue = value;
			}
		}

		[XmlAttribute]
		public virtual string dalModule
		{
			get
			{
				return fielddalModule.ContextItemValue;
			}
			set
			{
				fielddalModule.ContextItemValue = value;
			}
		}

		[XmlAttribute]
		public virtual string dalScheme
		{
			get
			{
				return fielddalScheme.ContextItemValue;
			}
			set
			{
				fielddalScheme.ContextItemValue = value;
			}
		}

		[XmlAttribute]
		public virtual string dalObject
		{
			get
			{
				return fielddalObject.ContextItemValue;
			}
			set
			{
				fielddalObject.ContextItemValue = value;
			}
		}
	}
}
