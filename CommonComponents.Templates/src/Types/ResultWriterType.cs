namespace CommonComponents.Templates.Types
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using CommonComponents.Shared;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/ResultTemplate.xsd")]
    public class ResultWriterType : IDataContextContainer
    {
		protected internal ITypedDataContextItem<List<ResultPipeType>> fieldPipe;

        protected internal ITypedDataContextItem<ResultTargetType> fieldTarget;

        protected internal ITypedDataContextItem<ResultConfigType> fieldConfig;

        protected internal ITypedDataContextItem<string> fieldtype;

        protected internal ITypedDataContextItem<string> fieldname;

        protected DcEntityCollection internalEntities;

        public ResultWriterType()
        {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldname = internalEntities.Add<string>("ResultWriterType.name");
            this.fieldtype = internalEntities.Add<string>("ResultWriterType.type");
            this.fieldConfig = internalEntities.Add<ResultConfigType>("ResultWriterType.Config");
            this.fieldTarget = internalEntities.Add<ResultTargetType>("ResultWriterType.Target");
            this.fieldPipe = internalEntities.Add<List<ResultPipeType>>("ResultWriterType.Pipe");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }

        [System.Xml.Serialization.XmlElementAttribute("Pipe")]
        public virtual List<ResultPipeType> Pipe
        {
            get { return fieldPipe.ContextItemValue; }
            set { fieldPipe.ContextItemValue = value; }
        }

        public virtual ResultTargetType Target
        {
            get { return fieldTarget.ContextItemValue; }
            set { fieldTarget.ContextItemValue = value; }
        }

        public virtual ResultConfigType Config
        {
            get { return fieldConfig.ContextItemValue; }
            set { fieldConfig.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string type
        {
            get { return fieldtype.ContextItemValue; }
            set { fieldtype.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string name
        {
            get { return fieldname.ContextItemValue; }
            set { fieldname.ContextItemValue = value; }
        }
    }
}
