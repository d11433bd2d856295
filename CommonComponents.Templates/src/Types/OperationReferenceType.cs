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
    public class OperationReferenceType : TemplateRefType
    {
        protected internal ITypedDataContextItem<System.Collections.Generic.List<OperationParameterType>> fieldParameter;
        protected internal ITypedDataContextItem<System.Collections.Generic.List<OperationPresentationType>> fieldOperationPresentation;
        protected internal ITypedDataContextItem<System.Collections.Generic.List<OperationReferenceType>> fieldOperationRef;
        protected internal ITypedDataContextItem<System.Collections.Generic.List<System.String>> fieldText;

        public OperationReferenceType()
        {
            fieldParameter = internalEntities.Add<System.Collections.Generic.List<OperationParameterType>>("OperationReferenceType.Parameter");
            fieldText = internalEntities.Add<System.Collections.Generic.List<System.String>>("OperationReferenceType.Text");
            fieldOperationRef = internalEntities.Add<System.Collections.Generic.List<OperationReferenceType>>("OperationReferenceType.OperationRef");
            fieldOperationPresentation = internalEntities.Add<System.Collections.Generic.List<OperationPresentationType>>("OperationReferenceType.OperationPresentation");
        }

        [XmlElement("Parameter")]
        public virtual System.Collections.Generic.List<OperationParameterType> Parameter
        {
            get { return fieldParameter.ContextItemValue; }
            set { fieldParameter.ContextItemValue = value; }
        }

        [XmlElement("OperationPresentation")]
        public virtual System.Collections.Generic.List<OperationPresentationType> OperationPresentation
        {
            get { return fieldOperationPresentation.ContextItemValue; }
            set { fieldOperationPresentation.ContextItemValue = value; }
        }

        [XmlElement("OperationRef")]
        public virtual System.Collections.Generic.List<OperationReferenceType> OperationRef
        {
            get { return fieldOperationRef.ContextItemValue; }
            set { fieldOperationRef.ContextItemValue = value; }
        }

        [XmlText()]
        public virtual System.Collections.Generic.List<System.String> Text
        {
            get { return fieldText.ContextItemValue; }
            set { fieldText.ContextItemValue = value; }
        }
    }
}
