using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using CommonComponents.Shared;

#pragma warning disable 1591

namespace CommonComponents.Templates.Types
{
	[Serializable]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://CommonComponents/Templates/Templates.xsd")]
	[XmlInclude(typeof(TemplateContainerType))]
	[XmlInclude(typeof(DeclarationsTemplateListType))]
	[DesignerCategoryAttribute("code")]
	[GeneratedCode("System.Xml", "2.0.50727.4927")]
	public class TemplateType : IDataContextContainer
	{
		protected internal ITypedDataContextItem<System.String> fieldDescription;
		protected internal ITypedDataContextItem<List<TemplatePermissionListTypePermission>> fieldPermissions;
		protected internal ITypedDataContextItem<List<TemplateImportDeclarationType>> fieldImports;
		protected internal ITypedDataContextItem<System.String> fieldname;
		protected DcEntityCollection internalEntities;

		public TemplateType()
		{
			internalEntities = new DcEntityCollection(this);
			fieldname = internalEntities.Add<System.String>("TemplateType.name");
			fieldImports = internalEntities.Add<List<TemplateImportDeclarationType>>("TemplateType.Imports");
			fieldPermissions = internalEntities.Add<List<TemplatePermissionListTypePermission>>("TemplateType.Permissions");
			fieldDescription = internalEntities.Add<System.String>("TemplateType.Description");
		}

		[XmlIgnore]
		public virtual IDataContext InternalContext
		{
			get
			{
				return internalEntities;
			}
		}

		public virtual System.String Description
		{
			get
			{
				return fieldDescription.ContextItemValue;
			}
			set
			{
				fieldDescription.ContextItemValue = value;
			}
		}

		[XmlArrayItem("Permission", IsNullable = false)]
		public virtual List<TemplatePermissionListTypePermission> Permissions
		{
			get
			{
				return fieldPermissions.ContextItemValue;
			}
			set
			{
				fieldPermissions.ContextItemValue = value;
			}
		}

		[XmlArrayItem("Import", IsNullable = false)]
		public virtual List<TemplateImportDeclarationType> Imports
		{
			get
			{
				return fieldImports.ContextItemValue;
			}
			set
			{
				fieldImports.ContextItemValue = value;
			}
		}

		[XmlAttribute()]
		public virtual System.String name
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
	}
}

#pragma warning restore 1591
