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
    public class DeclarationsParameterCallType : IDataContextContainer
    {
        protected internal ITypedDataContextItem<List<DeclarationsParameterType>> fieldItems;

        protected internal ITypedDataContextItem<string> fieldname;

        protected DcEntityCollection internalEntities;

        public DeclarationsParameterCallType()
        {
            this.internalEntities = new DcEntityCollection(this);
            this.fieldname = internalEntities.Add<string>("DeclarationsParameterCallType.name");
            this.fieldItems = internalEntities.Add<List<DeclarationsParameterType>>("DeclarationsParameterCallType.Items");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Parameter", typeof(DeclarationsParameterType))]
        [System.Xml.Serialization.XmlElementAttribute("Collection", typeof(DeclarationsParameterCollectionType))]
        [System.Xml.Serialization.XmlElementAttribute("Dictionary", typeof(DeclarationsParameterDictionaryType))]
        [System.Xml.Serialization.XmlElementAttribute("List", typeof(DeclarationsParameterListType))]
        public virtual List<DeclarationsParameterType> Items
        {
            get { return fieldItems.ContextItemValue; }
            set { fieldItems.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string name
        {
            get { return fieldname.ContextItemValue; }
            set { fieldname.ContextItemValue = value; }
        }
    }
}
