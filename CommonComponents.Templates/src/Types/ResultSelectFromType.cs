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
    public class ResultSelectFromType : ResultFromBaseType
    {
        protected internal ITypedDataContextItem<List<ResultColumnType>> fieldColumn;

        public ResultSelectFromType()
        {
            this.fieldColumn = internalEntities.Add<List<ResultColumnType>>("ResultSelectFromType.Column");
        }

        [System.Xml.Serialization.XmlElementAttribute("Column")]
        public virtual List<ResultColumnType> Column
        {
            get { return fieldColumn.ContextItemValue; }
            set { fieldColumn.ContextItemValue = value; }
        }
    }
}
