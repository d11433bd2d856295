namespace CommonComponents.Templates.Types {
    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/Templates.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("SimpleParameter", Namespace="http://CommonComponents/Templates/Templates.xsd", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TemplateAdvancedParameterType))]
    public class TemplateSimpleParameterType : CommonComponents.Shared.IDataContextContainer {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<string>> fieldText;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldname;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldrealisation;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldtype;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldconverter;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldevaluator;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldshortValue;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldexpression;

    protected CommonComponents.Shared.DcEntityCollection internalEntities;

    public TemplateSimpleParameterType() {
          this.internalEntities = new CommonComponents.Shared.DcEntityCollection(this); 
          fieldexpression = this.internalEntities.Add<string>("TemplateSimpleParameterType.expression");
          fieldshortValue = this.internalEntities.Add<string>("TemplateSimpleParameterType.shortValue");
          fieldevaluator = this.internalEntities.Add<string>("TemplateSimpleParameterType.evaluator");
          fieldconverter = this.internalEntities.Add<string>("TemplateSimpleParameterType.converter");
          fieldtype = this.internalEntities.Add<string>("TemplateSimpleParameterType.type");
          fieldrealisation = this.internalEntities.Add<string>("TemplateSimpleParameterType.realisation");
          fieldname = this.internalEntities.Add<string>("TemplateSimpleParameterType.name");
          fieldText = this.internalEntities.Add<System.Collections.Generic.List<string>>("TemplateSimpleParameterType.Text");
    }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext {
          get {
            return internalEntities;
          }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public virtual System.Collections.Generic.List<string> Text {
          get {
            return fieldText.ContextItemValue;
          }
          set {
            fieldText.ContextItemValue = value;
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
        public virtual string realisation {
          get {
            return fieldrealisation.ContextItemValue;
          }
          set {
            fieldrealisation.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string type {
          get {
            return fieldtype.ContextItemValue;
          }
          set {
            fieldtype.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string converter {
          get {
            return fieldconverter.ContextItemValue;
          }
          set {
            fieldconverter.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string evaluator {
          get {
            return fieldevaluator.ContextItemValue;
          }
          set {
            fieldevaluator.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string shortValue {
          get {
            return fieldshortValue.ContextItemValue;
          }
          set {
            fieldshortValue.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string expression {
          get {
            return fieldexpression.ContextItemValue;
          }
          set {
            fieldexpression.ContextItemValue = value;
          }
        }
    }
}

#pragma warning restore 1591
