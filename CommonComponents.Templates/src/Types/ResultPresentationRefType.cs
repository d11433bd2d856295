namespace CommonComponents.Templates.Types
{
    using System;
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/ResultTemplate.xsd")]
    public class ResultPresentationRefType : IDataContextContainer
    {
        protected internal ITypedDataContextItem<string> fieldrefName;

        protected internal ITypedDataContextItem<string> fieldrefVersion;

        protected internal ITypedDataContextItem<string> fieldrefTemplate;

        protected DcEntityCollection internalEntities;

        public ResultPresentationRefType()
        {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldrefTemplate = internalEntities.Add<string>("ResultPresentationRefType.refTemplate");
            this.fieldrefVersion = internalEntities.Add<string>("ResultPresentationRefType.refVersion");
            this.fieldrefName = internalEntities.Add<string>("ResultPresentationRefType.refName");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string refName
        {
            get { return fieldrefName.ContextItemValue; }
            set { fieldrefName.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string refVersion
        {
            get { return fieldrefVersion.ContextItemValue; }
            set { fieldrefVersion.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string refTemplate
        {
            get { return fieldrefTemplate.ContextItemValue; }
            set { fieldrefTemplate.ContextItemValue = value; }
        }
    }
}
