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
    public class ResultTableType : IDataContextContainer
    {
		protected internal ITypedDataContextItem<ResultFromBaseType> fieldItem;

        protected internal ITypedDataContextItem<ResultWriterType> fieldWriter;

        protected internal ITypedDataContextItem<string> fieldname;

        protected DcEntityCollection internalEntities;

        public ResultTableType()
        {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldname = internalEntities.Add<string>("ResultTableType.name");
            this.fieldWriter = internalEntities.Add<ResultWriterType>("ResultTableType.Writer");
            this.fieldItem = internalEntities.Add<ResultFromBaseType>("ResultTableType.Item");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }

        [System.Xml.Serialization.XmlElementAttribute("Select", typeof(ResultSelectFromType))]
        [System.Xml.Serialization.XmlElementAttribute("Parameter", typeof(ResultParameterFromType))]
        public virtual ResultFromBaseType Item
        {
            get { return fieldItem.ContextItemValue; }
            set { fieldItem.ContextItemValue = value; }
        }

        public virtual ResultWriterType Writer
        {
            get { return fieldWriter.ContextItemValue; }
            set { fieldWriter.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string name
        {
            get { return fieldname.ContextItemValue; }
            set { fieldname.ContextItemValue = value; }
        }
    }
}
