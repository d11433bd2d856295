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
    public class OperationBatchType : IDataContextContainer
    {
        protected internal ITypedDataContextItem<System.Collections.Generic.List<OperationOptionType>> fieldOptions;
        protected internal ITypedDataContextItem<System.Collections.Generic.List<OperationParameterType>> fieldParameters;
        protected internal ITypedDataContextItem<System.Collections.Generic.List<OperationBatchItemType>> fieldCall;
        protected DcEntityCollection internalEntities;

        public OperationBatchType()
        {
            internalEntities = new DcEntityCollection(this);
            fieldCall = internalEntities.Add<System.Collections.Generic.List<OperationBatchItemType>>("OperationBatchType.Call");
            fieldParameters = internalEntities.Add<System.Collections.Generic.List<OperationParameterType>>("OperationBatchType.Parameters");
            fieldOptions = internalEntities.Add<System.Collections.Generic.List<OperationOptionType>>("OperationBatchType.Options");
        }

        [XmlIgnore]
        public virtual IDataContext InternalContext
        {
            get { return internalEntities; }
        }

        [XmlArrayItem("Option", IsNullable=false)]
        public virtual System.Collections.Generic.List<OperationOptionType> Options
        {
            get { return fieldOptions.ContextItemValue; }
            set { fieldOptions.ContextItemValue = value; }
        }

        [XmlArrayItem("Parameter", IsNullable=false)]
        public virtual System.Collections.Generic.List<OperationParameterType> Parameters
        {
            get { return fieldParameters.ContextItemValue; }
            set { fieldParameters.ContextItemValue = value; }
        }

        [XmlElement("Call")]
        public virtual System.Collections.Generic.List<OperationBatchItemType> Call
        {
            get { return fieldCall.ContextItemValue; }
            set { fieldCall.ContextItemValue = value; }
        }
    }
}
