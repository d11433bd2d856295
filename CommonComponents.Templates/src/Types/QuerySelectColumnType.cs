namespace CommonComponents.Templates.Types
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System;
	using System.Diagnostics;
	using CommonComponents.Shared;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	
	[XmlType(TypeName="QuerySelectColumnType", Namespace="http://CommonComponents/Templates/QueryTemplate.xsd")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	public class QuerySelectColumnType : IDataContextContainer
	{
		
		protected internal ITypedDataContextItem<List<string>> fieldText;
		
		protected internal ITypedDataContextItem<string> fieldname;
		
		protected internal ITypedDataContextItem<string> fieldscheme;
		
		protected internal ITypedDataContextItem<string> fieldtable;
		
		protected internal ITypedDataContextItem<string> fieldcolumn;
		
		protected internal ITypedDataContextItem<string> fieldtype;
		
		protected internal ITypedDataContextItem<string> fieldsqlDbType;

		protected internal ITypedDataContextItem<byte> fieldprecision;
		
		protected internal ITypedDataContextItem<bool> fieldprecisionSpecified;
		
		protected internal ITypedDataContextItem<byte> fieldscale;
		
		protected internal ITypedDataContextItem<bool> fieldscaleSpecified;
		
		protected internal ITypedDataContextItem<int> fieldsize;
		
		protected internal ITypedDataContextItem<bool> fieldsizeSpecified;
		
		protected internal ITypedDataContextItem<string> fieldmode;
		
		protected internal ITypedDataContextItem<string> fieldlist;
		
		protected DcEntityCollection internalEntities;
		
		public QuerySelectColumnType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldlist = internalEntities.Add<string>("QuerySelectColumnType.list");
			fieldmode = internalEntities.Add<string>("QuerySelectColumnType.mode");
			fieldsizeSpecified = internalEntities.Add<bool>("QuerySelectColumnType.sizeSpecified");
			fieldsize = internalEntities.Add<int>("QuerySelectColumnType.size");
			fieldscaleSpecified = internalEntities.Add<bool>("QuerySelectColumnType.scaleSpecified");
			fieldscale = internalEntities.Add<byte>("QuerySelectColumnType.scale");
			fieldprecisionSpecified = internalEntities.Add<bool>("QuerySelectColumnType.precisionSpecified");
			fieldprecision = internalEntities.Add<byte>("QuerySelectColumnType.precision");
			fieldsqlDbType = internalEntities.Add<string>("QuerySelectColumnType.sqlDbType");
			fieldtype = internalEntities.Add<string>("QuerySelectColumnType.type");
			fieldcolumn = internalEntities.Add<string>("QuerySelectColumnType.column");
			fieldtable = internalEntities.Add<string>("QuerySelectColumnType.table");
			fieldscheme = internalEntities.Add<string>("QuerySelectColumnType.scheme");
			fieldname = internalEntities.Add<string>("QuerySelectColumnType.name");
			fieldText = internalEntities.Add<List<string>>("QuerySelectColumnType.Text");
		}
		
		[XmlIgnore()]
		public virtual IDataContext InternalContext
		{
			get
			{
				return internalEntities;
			}
		}
		
		[XmlText()]
		public virtual List<string> Text
		{
			get
			{
				return this.fieldText.ContextItemValue;
			}
			set
			{
				this.fieldText.ContextItemValue = value;
			}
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
		
		[XmlAttribute()]
		public virtual string table
		{
			get
			{
				return this.fieldtable.ContextItemValue;
			}
			set
			{
				this.fieldtable.ContextItemValue = value;
			}
		}
		
		[XmlAttribute()]
		public virtual string column
		{
			get
			{
				return this.fieldcolumn.ContextItemValue;
			}
			set
			{
				this.fieldcolumn.ContextItemValue = value;
			}
		}
		
		[XmlAttribute()]
		public virtual string type
		{
			get
			{
				return this.fieldtype.ContextItemValue;
			}
			set
			{
				this.fieldtype.ContextItemValue = value;
			}
		}
		
		[XmlAttribute()]
		public virtual string sqlDbType
		{
			get
			{
				return this.fieldsqlDbType.ContextItemValue;
			}
			set
			{
				this.fieldsqlDbType.ContextItemValue = value;
			}
		}
		
		[XmlAttribute()]
		public virtual byte precision
		{
			get
			{
				return this.fieldprecision.ContextItemValue;
			}
			set
			{
				this.fieldprecision.ContextItemValue = value;
			}
		}
		
		[XmlIgnore()]
		public virtual bool precisionSpecified
		{
			get
			{
				return this.fieldprecisionSpecified.ContextItemValue;
			}
			set
			{
				this.fieldprecisionSpecified.ContextItemValue = value;
			}
		}
		
		[XmlAttribute()]
		public virtual byte scale
		{
			get
			{
				return this.fieldscale.ContextItemValue;
			}
			set
			{
				this.fieldscale.ContextItemValue = value;
			}
		}
		
		[XmlIgnore()]
		public virtual bool scaleSpecified
		{
			get
			{
				return this.fieldscaleSpecified.ContextItemValue;
			}
			set
			{
				this.fieldscaleSpecified.ContextItemValue = value;
			}
		}
		
		[XmlAttribute()]
		public virtual int size
		{
			get
			{
				return this.fieldsize.ContextItemValue;
			}
			set
			{
				this.fieldsize.ContextItemValue = value;
			}
		}
		
		[XmlIgnore()]
		public virtual bool sizeSpecified
		{
			get
			{
				return this.fieldsizeSpecified.ContextItemValue;
			}
			set
			{
				this.fieldsizeSpecified.ContextItemValue = value;
			}
		}
		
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
		
		[XmlAttribute()]
		public virtual string list
		{
			get
			{
				return this.fieldlist.ContextItemValue;
			}
			set
			{
				this.fieldlist.ContextItemValue = value;
			}
		}
	}
}
