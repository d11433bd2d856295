namespace CommonComponents.Templates.Types {

    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/OperationTemplate.xsd")]
    public class OperationOutputParameterType : CommonComponents.Shared.IDataContextContainer {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldname;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldoutName;

        protected CommonComponents.Shared.DcEntityCollection internalEntities;

        public OperationOutputParameterType() {
          this.internalEntities = new CommonComponents.Shared.DcEntityCollection(this); 
          fieldoutName = this.internalEntities.Add<string>("OperationOutputParameterType.outName");
          fieldname = this.internalEntities.Add<string>("OperationOutputParameterType.name");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext {
          get {
            return internalEntities;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string name {
          get {
            return fieldname.ContextItemValue;
          }
          set {
            fieldname.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string outName {
          get {
            return fieldoutName.ContextItemValue;
          }
          set {
            fieldoutName.ContextItemValue = value;
          }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/OperationTemplate.xsd")]
    public class OperationParameterType : CommonComponents.Templates.Types.TemplateSimpleParameterType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldinName;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldoutName;

        public OperationParameterType() {
          this.fieldinName = this.internalEntities.Add<string>("OperationParameterType.inName");
          this.fieldoutName = this.internalEntities.Add<string>("OperationParameterType.outName");
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string inName {
          get {
            return fieldinName.ContextItemValue;
          }
          set {
            fieldinName.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string outName {
          get {
            return fieldoutName.ContextItemValue;
          }
          set {
            fieldoutName.ContextItemValue = value;
          }
        }
    }
}

#pragma warning restore 1591
