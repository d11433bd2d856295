using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Types
{
    [Serializable]
    [DebuggerStepThrough]
    [XmlType(Namespace="http://CommonComponents/Templates/OperationTemplate.xsd")]
    [DesignerCategoryAttribute("code")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public class OperationOptionType : IDataContextContainer
    {
        protected internal ITypedDataContextItem<System.String> fieldname;
        protected internal ITypedDataContextItem<System.String> fieldvalue;
        protected internal ITypedDataContextItem<System.String> fieldtype;
        protected DcEntityCollection internalEntities;

        public OperationOptionType()
        {
            internalEntities = new DcEntityCollection(this);
            fieldtype = internalEntities.Add<System.String>("OperationOptionType.type");
            fieldvalue = internalEntities.Add<System.String>("OperationOptionType.value");
            fieldname = internalEntities.Add<System.String>("OperationOptionType.name");
        }

        [XmlIgnore]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }

        [XmlAttribute()]
        public virtual System.String name
        {
            get { return fieldname.ContextItemValue; }
            set { fieldname.ContextItemValue = value; }
        }

        [XmlAttribute()]
        public virtual System.String value
        {
            get { return fieldvalue.ContextItemValue; }
            set { fieldvalue.ContextItemValue = value; }
        }

        [XmlAttribute()]
        public virtual System.String type
        {
            get { return fieldtype.ContextItemValue; }
            set { fieldtype.ContextItemValue = value; }
        }
    }
}
