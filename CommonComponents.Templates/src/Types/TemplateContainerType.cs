using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using CommonComponents.Shared;

#pragma warning disable 1591

namespace CommonComponents.Templates.Types
{
    [Serializable]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    [XmlRoot("Container", Namespace="http://CommonComponents/Templates/Templates.xsd", IsNullable=false)]
    [XmlInclude(typeof(DeclarationsTemplateListType))]
    [DesignerCategoryAttribute("code")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public class TemplateContainerType : TemplateType
    {
        protected internal ITypedDataContextItem<System.String> fieldversion;
        protected internal ITypedDataContextItem<System.String> fieldhash;
        protected internal ITypedDataContextItem<System.String> fielddefaultTemplateName;

        public TemplateContainerType()
        {
            fieldversion = internalEntities.Add<System.String>("TemplateContainerType.version");
            fielddefaultTemplateName = internalEntities.Add<System.String>("TemplateContainerType.defaultTemplateName");
			fieldhash = internalEntities.Add<System.String>("TemplateContainerType.hash");
        }

        [XmlAttribute()]
        public virtual System.String version
        {
            get { return fieldversion.ContextItemValue; }
            set { fieldversion.ContextItemValue = value; }
        }

        [XmlAttribute()]
        public virtual System.String hash
        {
            get { return fieldhash.ContextItemValue; }
            set { fieldhash.ContextItemValue = value; }
        }

        [XmlAttribute()]
        public virtual System.String defaultTemplateName
        {
            get { return fielddefaultTemplateName.ContextItemValue; }
            set { fielddefaultTemplateName.ContextItemValue = value; }
        }
    }
}

#pragma warning restore 1591
