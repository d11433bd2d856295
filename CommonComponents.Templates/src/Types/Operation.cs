namespace CommonComponents.Templates.Types {

    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/OperationTemplate.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("OperationContainerTree", Namespace="http://CommonComponents/Templates/OperationTemplate.xsd", IsNullable=false)]
    public class OperationTemplateContainerTreeType : CommonComponents.Templates.Types.TemplateContainerType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<OperationTreeType>> fieldOperationTree;

        public OperationTemplateContainerTreeType() {
          this.fieldOperationTree = this.internalEntities.Add<System.Collections.Generic.List<OperationTreeType>>("OperationTemplateContainerTreeType.OperationTree");
        }

        [System.Xml.Serialization.XmlElementAttribute("OperationTree")]
        public virtual System.Collections.Generic.List<OperationTreeType> OperationTree {
          get {
            return fieldOperationTree.ContextItemValue;
          }
          set {
            fieldOperationTree.ContextItemValue = value;
          }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/OperationTemplate.xsd")]
    public class OperationTreeType : CommonComponents.Templates.Types.TemplateType {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<OperationOptionType>> fieldOptions;

        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<OperationReferenceType>> fieldOperations;

        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<OperationPresentationType>> fieldOperationPresentation;

        public OperationTreeType() {
          this.fieldOptions = this.internalEntities.Add<System.Collections.Generic.List<OperationOptionType>>("OperationTreeType.Options");
          this.fieldOperationPresentation = this.internalEntities.Add<System.Collections.Generic.List<OperationPresentationType>>("OperationTreeType.OperationPresentation");
          this.fieldOperations = this.internalEntities.Add<System.Collections.Generic.List<OperationReferenceType>>("OperationTreeType.Operations");
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Option", IsNullable=false)]
        public virtual System.Collections.Generic.List<OperationOptionType> Options {
          get {
            return fieldOptions.ContextItemValue;
          }
          set {
            fieldOptions.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("OperationRef", IsNullable=false)]
        public virtual System.Collections.Generic.List<OperationReferenceType> Operations {
          get {
            return fieldOperations.ContextItemValue;
          }
          set {
            fieldOperations.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlElementAttribute("OperationPresentation")]
        public virtual System.Collections.Generic.List<OperationPresentationType> OperationPresentation {
          get {
            return fieldOperationPresentation.ContextItemValue;
          }
          set {
            fieldOperationPresentation.ContextItemValue = value;
          }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/OperationTemplate.xsd")]
    public class OperationPresentationType : CommonComponents.Shared.IDataContextContainer {
        
        protected internal CommonComponents.Shared.ITypedDataContextItem<object> fieldSettings;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldName;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldCaption;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldResourceManagerName;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldSmallImage;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldLargeImage;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldToolTip;

        protected internal CommonComponents.Shared.ITypedDataContextItem<string> fieldShortcut;

        protected CommonComponents.Shared.DcEntityCollection internalEntities;

        public OperationPresentationType() {
          this.internalEntities = new CommonComponents.Shared.DcEntityCollection(this); 
          fieldShortcut = this.internalEntities.Add<string>("OperationPresentationType.Shortcut");
          fieldToolTip = this.internalEntities.Add<string>("OperationPresentationType.ToolTip");
          fieldLargeImage = this.internalEntities.Add<string>("OperationPresentationType.LargeImage");
          fieldSmallImage = this.internalEntities.Add<string>("OperationPresentationType.SmallImage");
          fieldResourceManagerName = this.internalEntities.Add<string>("OperationPresentationType.ResourceManagerName");
          fieldCaption = this.internalEntities.Add<string>("OperationPresentationType.Caption");
          fieldName = this.internalEntities.Add<string>("OperationPresentationType.Name");
          fieldSettings = this.internalEntities.Add<object>("OperationPresentationType.Settings");
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext {
          get {
            return internalEntities;
          }
        }

        public virtual object Settings {
          get {
            return fieldSettings.ContextItemValue;
          }
          set {
            fieldSettings.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string Name {
          get {
            return fieldName.ContextItemValue;
          }
          set {
            fieldName.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string Caption {
          get {
            return fieldCaption.ContextItemValue;
          }
          set {
            fieldCaption.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string ResourceManagerName {
          get {
            return fieldResourceManagerName.ContextItemValue;
          }
          set {
            fieldResourceManagerName.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string SmallImage {
          get {
            return fieldSmallImage.ContextItemValue;
          }
          set {
            fieldSmallImage.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string LargeImage {
          get {
            return fieldLargeImage.ContextItemValue;
          }
          set {
            fieldLargeImage.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string ToolTip {
          get {
            return fieldToolTip.ContextItemValue;
          }
          set {
            fieldToolTip.ContextItemValue = value;
          }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual string Shortcut {
          get {
            return fieldShortcut.ContextItemValue;
          }
          set {
            fieldShortcut.ContextItemValue = value;
          }
        }
    }
}

#pragma warning restore 1591
