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
    public class ResultColumnType : IDataContextContainer
    {
		protected internal ITypedDataContextItem<string> fieldrename;

        protected internal ITypedDataContextItem<string> fieldtypeConverter;

        protected internal ITypedDataContextItem<string> fieldformater;

        protected internal ITypedDataContextItem<string> fieldcolumn;

        protected DcEntityCollection internalEntities;

        public ResultColumnType()
        {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldcolumn = internalEntities.Add<string>("ResultColumnType.column");
            this.fieldformater = internalEntities.Add<string>("ResultColumnType.formater");
            this.fieldtypeConverter = internalEntities.Add<string>("ResultColumnType.typeConverter");
            this.fieldrename = internalEntities.Add<string>("ResultColumnType.rename");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string rename
        {
            get { return fieldrename.ContextItemValue; }
            set { fieldrename.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string typeConverter
        {
            get { return fieldtypeConverter.ContextItemValue; }
            set { fieldtypeConverter.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string formater
        {
            get { return fieldformater.ContextItemValue; }
            set { fieldformater.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string column
        {
            get { return fieldcolumn.ContextItemValue; }
            set { fieldcolumn.ContextItemValue = value; }
        }
    }
}
