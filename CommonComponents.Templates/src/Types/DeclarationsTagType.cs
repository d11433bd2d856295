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
    public class DeclarationsTagType : IDataContextContainer
    {
        
        protected internal ITypedDataContextItem<List<DeclarationsParameterType>> fieldItems;

        protected internal ITypedDataContextItem<List<DeclarationsTagItemTypeType>> fieldType;

        protected internal ITypedDataContextItem<string> fieldname;

        protected DcEntityCollection internalEntities;
        
        public DeclarationsTagType()
        {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldname = internalEntities.Add<string>("DeclarationsTagType.name");
            this.fieldType = internalEntities.Add<List<DeclarationsTagItemTypeType>>("DeclarationsTagType.Type");
            this.fieldItems = internalEntities.Add<List<DeclarationsParameterType>>("DeclarationsTagType.Items");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }

        [System.Xml.Serialization.XmlElementAttribute("Dictionary", typeof(DeclarationsParameterDictionaryType))]
        [System.Xml.Serialization.XmlElementAttribute("Collection", typeof(DeclarationsParameterCollectionType))]
        [System.Xml.Serialization.XmlElementAttribute("List", typeof(DeclarationsParameterListType))]
        [System.Xml.Serialization.XmlElementAttribute("Parameter", typeof(DeclarationsParameterType))]
        public virtual List<DeclarationsParameterType> Items
        {
            get { return fieldItems.ContextItemValue; }
            set { fieldItems.ContextItemValue = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("Type")]
        public virtual List<DeclarationsTagItemTypeType> Type
        {
            get { return fieldType.ContextItemValue; }
            set { fieldType.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string name
        {
            get { return fieldname.ContextItemValue; }
            set { fieldname.ContextItemValue = value; }
        }
    }
}
