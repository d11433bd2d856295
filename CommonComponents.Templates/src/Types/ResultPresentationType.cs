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
    public class ResultPresentationType : IDataContextContainer
    {
		protected internal ITypedDataContextItem<object> fieldSettings;

        protected internal ITypedDataContextItem<string> fieldname;

        protected internal ITypedDataContextItem<string> fielddisplayAs;
        
        protected internal ITypedDataContextItem<string> fieldrender;

        protected internal ITypedDataContextItem<string> fieldskin;

        protected DcEntityCollection internalEntities;

        public ResultPresentationType()
        {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldskin = internalEntities.Add<string>("ResultPresentationType.skin");
            this.fieldrender = internalEntities.Add<string>("ResultPresentationType.render");
            this.fielddisplayAs = internalEntities.Add<string>("ResultPresentationType.displayAs");
            this.fieldname = internalEntities.Add<string>("ResultPresentationType.name");
            this.fieldSettings = internalEntities.Add<object>("ResultPresentationType.Settings");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }

        public virtual object Settings
        {
            get { return fieldSettings.ContextItemValue; }
            set { fieldSettings.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string name
        {
            get { return fieldname.ContextItemValue; }
            set { fieldname.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string displayAs
        {
            get { return fielddisplayAs.ContextItemValue; }
            set { fielddisplayAs.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string render
        {
            get { return fieldrender.ContextItemValue; }
            set { fieldrender.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string skin
        {
            get { return fieldskin.ContextItemValue; }
            set { fieldskin.ContextItemValue = value; }
        }
    }
}
