using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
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
    public class OperationBatchItemType : IDataContextContainer
    {
        protected internal ITypedDataContextItem<System.Object> fieldItem;
        protected internal ITypedDataContextItem<System.Collections.Generic.List<OperationParameterType>> fieldParameter;
        protected internal ITypedDataContextItem<System.Collections.Generic.List<OperationOutputParameterType>> fieldOutput;
        protected DcEntityCollection internalEntities;

        public OperationBatchItemType()
        {
            internalEntities = new DcEntityCollection(this);
            fieldOutput = internalEntities.Add<System.Collections.Generic.List<OperationOutputParameterType>>("OperationBatchItemType.Output");
            fieldParameter = internalEntities.Add<System.Collections.Generic.List<OperationParameterType>>("OperationBatchItemType.Parameter");
            fieldItem = internalEntities.Add<System.Object>("OperationBatchItemType.Item");
        }

        [XmlIgnore]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }

        [XmlElement("Command", typeof(OperationCommandType))]
        [XmlElement("OperationRef", typeof(TemplateRefType))]
        public virtual System.Object Item
        {
            get { return fieldItem.ContextItemValue; }
            set { fieldItem.ContextItemValue = value; }
        }

        [XmlElement("Parameter")]
        public virtual System.Collections.Generic.List<OperationParameterType> Parameter
        {
            get { return fieldParameter.ContextItemValue; }
            set { fieldParameter.ContextItemValue = value; }
        }

        [XmlElement("Output")]
        public virtual System.Collections.Generic.List<OperationOutputParameterType> Output
        {
            get { return fieldOutput.ContextItemValue; }
            set { fieldOutput.ContextItemValue = value; }
        }
    }
}
