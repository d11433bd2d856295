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
    public class OperationType : TemplateType
    {
        protected internal ITypedDataContextItem<OperationBatchType> fieldBatch;
        protected internal ITypedDataContextItem<System.Collections.Generic.List<OperationPresentationType>> fieldOperationPresentation;

        public OperationType()
        {
            fieldBatch = internalEntities.Add<OperationBatchType>("OperationType.Batch");
            fieldOperationPresentation = internalEntities.Add<System.Collections.Generic.List<OperationPresentationType>>("OperationType.OperationPresentation");
        }

        public virtual OperationBatchType Batch
        {
            get { return fieldBatch.ContextItemValue; }
            set { fieldBatch.ContextItemValue = value; }
        }

        [XmlElement("OperationPresentation")]
        public virtual System.Collections.Generic.List<OperationPresentationType> OperationPresentation
        {
            get { return fieldOperationPresentation.ContextItemValue; }
            set { fieldOperationPresentation.ContextItemValue = value; }
        }
    }
}
