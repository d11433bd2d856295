namespace CommonComponents.Templates.Types
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using CommonComponents.Shared;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/ResultTemplate.xsd")]
    public class ResultTemplateType : TemplateType
    {
        protected internal ITypedDataContextItem<List<ResultPresentationType>> fieldResultPresentation;

        protected internal ITypedDataContextItem<ResultWriterType> fieldWriter;
        
        protected internal ITypedDataContextItem<List<ResultTableType>> fieldTable;

        protected internal ITypedDataContextItem<bool> fieldisDefault;
        
        public ResultTemplateType()
        {
            this.fieldResultPresentation = internalEntities.Add<List<ResultPresentationType>>("ResultTemplateType.ResultPresentation");
            this.fieldisDefault = internalEntities.Add<bool>("ResultTemplateType.isDefault");
            this.fieldTable = internalEntities.Add<List<ResultTableType>>("ResultTemplateType.Table");
            this.fieldWriter = internalEntities.Add<ResultWriterType>("ResultTemplateType.Writer");
        }

        [System.Xml.Serialization.XmlElementAttribute("ResultPresentation")]
        public virtual List<ResultPresentationType> ResultPresentation
        {
            get { return fieldResultPresentation.ContextItemValue; }
            set { fieldResultPresentation.ContextItemValue = value; }
        }

        public virtual ResultWriterType Writer
        {
            get { return fieldWriter.ContextItemValue; }
            set { fieldWriter.ContextItemValue = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("Table")]
        public virtual List<ResultTableType> Table
        {
            get { return fieldTable.ContextItemValue; }
            set { fieldTable.ContextItemValue = value; }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual bool isDefault
        {
            get { return fieldisDefault.ContextItemValue; }
            set { fieldisDefault.ContextItemValue = value; }
        }
    }
}
