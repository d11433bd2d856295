namespace CommonComponents.Templates.Types
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using CommonComponents.Shared;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/ResultTemplate.xsd")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResultSelectFromType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResultParameterFromType))]
    public class ResultFromBaseType : IDataContextContainer
    {
		protected internal ITypedDataContextItem<string> fieldname;

        protected DcEntityCollection internalEntities;

        public ResultFromBaseType()
        {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldname = internalEntities.Add<string>("ResultFromBaseType.name");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string name
        {
            get { return fieldname.ContextItemValue; }
            set { fieldname.ContextItemValue = value; }
        }
    }
}
