using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

using CommonComponents.Shared;

namespace CommonComponents.Templates.Types
{
    [GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://CommonComponents/Templates/Templates.xsd")]
    public class TemplatePermissionListTypePermission : IDataContextContainer
    {
        protected internal ITypedDataContextItem<string> fieldname;
        protected internal ITypedDataContextItem<string> fieldaccess;
        protected internal ITypedDataContextItem<string> fieldtype;
        protected DcEntityCollection internalEntities;
        [XmlIgnore()]
        public virtual IDataContext InternalContext { get { return internalEntities; } }

        public TemplatePermissionListTypePermission()
        {
            internalEntities = new DcEntityCollection(this);
            fieldtype = internalEntities.Add<string>("TemplatePermissionListTypePermission.type");
            fieldaccess = internalEntities.Add<string>("TemplatePermissionListTypePermission.access");
            fieldname = internalEntities.Add<string>("TemplatePermissionListTypePermission.name");
            this.access = "grant";
            this.type = "oid";
        }

        [XmlAttributeAttribute()]
        public virtual string name
        {
            get { return this.fieldname.ContextItemValue; }
            set { this.fieldname.ContextItemValue = value; }
        }
        
        [DefaultValueAttribute("grant")]
        [XmlAttributeAttribute()]
        public virtual string access
        {
            get { return this.fieldaccess.ContextItemValue; }
            set { this.fieldaccess.ContextItemValue = value; }
        }
        
        [DefaultValueAttribute("oid")]
        [XmlAttributeAttribute()]
        public virtual string type
        {
            get { return this.fieldtype.ContextItemValue; }
            set { this.fieldtype.ContextItemValue = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    public class DeclarationsTagItemTypeType : IDataContextContainer
    {
        protected internal ITypedDataContextItem<List<DeclarationsParameterType>> fieldParameter;
        protected internal ITypedDataContextItem<string> fieldname;
        protected internal ITypedDataContextItem<string> fieldtype;
        protected internal ITypedDataContextItem<string> fieldactivationMode;
        protected DcEntityCollection internalEntities;
        [XmlIgnore()]
        public virtual IDataContext InternalContext { get { return internalEntities; } }

        public DeclarationsTagItemTypeType()
        {
            internalEntities = new DcEntityCollection(this);
            fieldactivationMode = internalEntities.Add<string>("DeclarationsTagItemTypeType.activationMode");
            fieldtype = internalEntities.Add<string>("DeclarationsTagItemTypeType.type");
            fieldname = internalEntities.Add<string>("DeclarationsTagItemTypeType.name");
            fieldParameter = internalEntities.Add<List<DeclarationsParameterType>>("DeclarationsTagItemTypeType.Parameter");
            this.activationMode = "perCall";
        }

        [XmlElementAttribute("Parameter")]
        public virtual List<DeclarationsParameterType> Parameter
        {
            get { return this.fieldParameter.ContextItemValue; }
            set { this.fieldParameter.ContextItemValue = value; }
        }
        
        [XmlAttributeAttribute()]
        public virtual string name
        {
            get { return this.fieldname.ContextItemValue; }
            set { this.fieldname.ContextItemValue = value; }
        }
        
        [XmlAttributeAttribute()]
        public virtual string type
        {
            get { return this.fieldtype.ContextItemValue; }
            set { this.fieldtype.ContextItemValue = value; }
        }
        
        [DefaultValueAttribute("perCall")]
        [XmlAttributeAttribute()]
        public virtual string activationMode
        {
            get { return this.fieldactivationMode.ContextItemValue; }
            set { this.fieldactivationMode.ContextItemValue = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    [XmlIncludeAttribute(typeof(DeclarationsParameterCollectionType))]
    [XmlIncludeAttribute(typeof(DeclarationsParameterDictionaryType))]
    [XmlIncludeAttribute(typeof(DeclarationsParameterListType))]
    public class DeclarationsParameterType : IDataContextContainer
    {
        protected internal ITypedDataContextItem<List<DeclarationsParameterType>> fieldItems;
        protected internal ITypedDataContextItem<List<DeclarationsParameterCallType>> fieldCall;
        protected internal ITypedDataContextItem<string> fieldname;
        protected internal ITypedDataContextItem<string> fieldvalue;
        protected internal ITypedDataContextItem<string> fieldtype;
        protected internal ITypedDataContextItem<List<XmlAttribute>> fieldAnyAttr;
        protected DcEntityCollection internalEntities;
        [XmlIgnore()]
        public virtual IDataContext InternalContext { get { return internalEntities; } }

        public DeclarationsParameterType()
        {
            internalEntities = new DcEntityCollection(this);
            fieldAnyAttr = internalEntities.Add<List<XmlAttribute>>("DeclarationsParameterType.AnyAttr");
            fieldtype = internalEntities.Add<string>("DeclarationsParameterType.type");
            fieldvalue = internalEntities.Add<string>("DeclarationsParameterType.value");
            fieldname = internalEntities.Add<string>("DeclarationsParameterType.name");
            fieldCall = internalEntities.Add<List<DeclarationsParameterCallType>>("DeclarationsParameterType.Call");
            fieldItems = internalEntities.Add<List<DeclarationsParameterType>>("DeclarationsParameterType.Items");
        }

        [XmlElementAttribute("Dictionary", typeof(DeclarationsParameterDictionaryType))]
        [XmlElementAttribute("Collection", typeof(DeclarationsParameterCollectionType))]
        [XmlElementAttribute("List", typeof(DeclarationsParameterListType))]
        [XmlElementAttribute("Parameter", typeof(DeclarationsParameterType))]
        public virtual List<DeclarationsParameterType> Items
        {
            get { return this.fieldItems.ContextItemValue; }
            set { this.fieldItems.ContextItemValue = value; }
        }
        
        [XmlElementAttribute("Call")]
        public virtual List<DeclarationsParameterCallType> Call
        {
            get { return this.fieldCall.ContextItemValue; }
            set { this.fieldCall.ContextItemValue = value; }
        }
        
        [XmlAttributeAttribute()]
        public virtual string name
        {
            get { return this.fieldname.ContextItemValue; }
            set { this.fieldname.ContextItemValue = value; }
        }
        
        [XmlAttributeAttribute()]
        public virtual string value
        {
            get { return this.fieldvalue.ContextItemValue; }
            set { this.fieldvalue.ContextItemValue = value; }
        }
        
        [XmlAttributeAttribute()]
        public virtual string type
        {
            get { return this.fieldtype.ContextItemValue; }
            set { this.fieldtype.ContextItemValue = value; }
        }
        
        [XmlAnyAttributeAttribute()]
        public virtual List<XmlAttribute> AnyAttr
        {
            get { return this.fieldAnyAttr.ContextItemValue; }
            set { this.fieldAnyAttr.ContextItemValue = value; }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    public class DeclarationsParameterCollectionType : DeclarationsParameterType {
    }

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    public class DeclarationsParameterDictionaryType : DeclarationsParameterType {
    }

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    public class DeclarationsParameterListType : DeclarationsParameterType {
    }
}
