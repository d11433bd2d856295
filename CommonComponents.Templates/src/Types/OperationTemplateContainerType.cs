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
    [XmlRoot("OperationContainer", Namespace="http://CommonComponents/Templates/OperationTemplate.xsd", IsNullable=false)]
    [DesignerCategoryAttribute("code")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public class OperationTemplateContainerType : TemplateContainerType
    {
        protected internal ITypedDataContextItem<System.Collections.Generic.List<OperationType>> fieldOperation;

        public OperationTemplateContainerType()
        {
            fieldOperation = internalEntities.Add<System.Collections.Generic.List<OperationType>>("OperationTemplateContainerType.Operation");
        }

        [XmlElement("Operation")]
        public virtual System.Collections.Generic.List<OperationType> Operation
        {
            get { return fieldOperation.ContextItemValue; }
            set { fieldOperation.ContextItemValue = value; }
        }
    }
}
