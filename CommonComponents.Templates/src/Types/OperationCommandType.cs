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
    public class OperationCommandType : IDataContextContainer
    {
        protected internal ITypedDataContextItem<System.String> fieldname;
        protected internal ITypedDataContextItem<System.String> fieldtype;
        protected DcEntityCollection internalEntities;

        public OperationCommandType()
        {
            internalEntities = new DcEntityCollection(this);
            fieldtype = internalEntities.Add<System.String>("OperationCommandType.type");
            fieldname = internalEntities.Add<System.String>("OperationCommandType.name");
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
        public virtual System.String type
        {
            get { return fieldtype.ContextItemValue; }
            set { fieldtype.ContextItemValue = value; }
        }
    }
}
