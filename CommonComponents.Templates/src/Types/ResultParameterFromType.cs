namespace CommonComponents.Templates.Types
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using CommonComponents.Shared;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/ResultTemplate.xsd")]
    public class ResultParameterFromType : ResultFromBaseType
    {
    }
}
