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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    public class DeclarationsTemplateType : IDataContextContainer
    {
        protected internal ITypedDataContextItem<List<DeclarationsTagType>> fieldTag;

        protected internal ITypedDataContextItem<List<string>> fieldText;
        
        protected internal ITypedDataContextItem<string> fieldname;

        protected DcEntityCollection internalEntities;
        
        public DeclarationsTemplateType()
        {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldname = internalEntities.Add<string>("DeclarationsTemplateType.name");
            this.fieldText = internalEntities.Add<List<string>>("DeclarationsTemplateType.Text");
            this.fieldTag = internalEntities.Add<List<DeclarationsTagType>>("DeclarationsTemplateType.Tag");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }

        [System.Xml.Serialization.XmlElementAttribute("Tag")]
        public virtual List<DeclarationsTagType> Tag
        {
            get { return fieldTag.ContextItemValue; }
            set { fieldTag.ContextItemValue = value; }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public virtual List<string> Text
        {
            get { return fieldText.ContextItemValue; }
            set { fieldText.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string name
        {
            get { return fieldname.ContextItemValue; }
            set { fieldname.ContextItemValue = value; }
        }
    }
}
