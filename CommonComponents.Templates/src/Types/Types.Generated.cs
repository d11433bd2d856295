namespace CommonComponents.Templates.Types
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using CommonComponents.Shared;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/PresentationTemplate.xsd")]
    public class DisplayLayoutType : CommonComponents.Shared.IDataContextContainer
    {
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldShowRibbonMenu;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldAllowColMoving;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldAllowCheckRows;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldAllowClipboardCopy;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldShowRowSelector;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldAllowGroupBy;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldAllowSummaries;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldAllowFixedHeaders;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldAllowFixedRows;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldAllowRowFiltering;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldAllowRowMerge;

        public DisplayLayoutType()
        {
            this.internalEntities = new DcEntityCollection(this);

            this.fieldAllowRowMerge = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.AllowRowMerge");
            this.fieldAllowRowFiltering = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.AllowRowFiltering");
            this.fieldAllowFixedRows = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.AllowFixedRows");
            this.fieldAllowFixedHeaders = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.AllowFixedHeaders");
            this.fieldAllowSummaries = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.AllowSummaries");
            this.fieldAllowGroupBy = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.AllowGroupBy");
            this.fieldShowRowSelector = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.ShowRowSelector");
            this.fieldAllowClipboardCopy = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.AllowClipboardCopy");
            this.fieldAllowCheckRows = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.AllowCheckRows");
            this.fieldAllowColMoving = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.AllowColMoving");
            this.fieldShowRibbonMenu = this.internalEntities.Add<System.Boolean>("DisplayLayoutType.ShowRibbonMenu");
            this.ShowRibbonMenu = true;
            this.AllowColMoving = true;
            this.AllowCheckRows = true;
            this.AllowClipboardCopy = true;
            this.ShowRowSelector = true;
            this.AllowGroupBy = true;
            this.AllowSummaries = true;
            this.AllowFixedHeaders = true;
            this.AllowFixedRows = true;
            this.AllowRowFiltering = true;
            this.AllowRowMerge = true;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext
        {
            get
            {
                return this.internalEntities;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean ShowRibbonMenu
        {
            get
            {
                return this.fieldShowRibbonMenu.ContextItemValue;
            }
            set
            {
                this.fieldShowRibbonMenu.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean AllowColMoving
        {
            get
            {
                return this.fieldAllowColMoving.ContextItemValue;
            }
            set
            {
                this.fieldAllowColMoving.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean AllowCheckRows
        {
            get
            {
                return this.fieldAllowCheckRows.ContextItemValue;
            }
            set
            {
                this.fieldAllowCheckRows.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean AllowClipboardCopy
        {
            get
            {
                return this.fieldAllowClipboardCopy.ContextItemValue;
            }
            set
            {
                this.fieldAllowClipboardCopy.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean ShowRowSelector
        {
            get
            {
                return this.fieldShowRowSelector.ContextItemValue;
            }
            set
            {
                this.fieldShowRowSelector.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean AllowGroupBy
        {
            get
            {
                return this.fieldAllowGroupBy.ContextItemValue;
            }
            set
            {
                this.fieldAllowGroupBy.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean AllowSummaries
        {
            get
            {
                return this.fieldAllowSummaries.ContextItemValue;
            }
            set
            {
                this.fieldAllowSummaries.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean AllowFixedHeaders
        {
            get
            {
                return this.fieldAllowFixedHeaders.ContextItemValue;
            }
            set
            {
                this.fieldAllowFixedHeaders.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean AllowFixedRows
        {
            get
            {
                return this.fieldAllowFixedRows.ContextItemValue;
            }
            set
            {
                this.fieldAllowFixedRows.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean AllowRowFiltering
        {
            get
            {
                return this.fieldAllowRowFiltering.ContextItemValue;
            }
            set
            {
                this.fieldAllowRowFiltering.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean AllowRowMerge
        {
            get
            {
                return this.fieldAllowRowMerge.ContextItemValue;
            }
            set
            {
                this.fieldAllowRowMerge.ContextItemValue = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/PresentationTemplate.xsd")]
    public class HeaderAppearanceType : CommonComponents.Shared.IDataContextContainer
    {
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Int32> fieldConditionOperator;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldValue;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldContextValue;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldCaption;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldBackColor;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldForeColor;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldImageName;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldResourceManagerName;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<System.String>> fieldText;

        public HeaderAppearanceType()
        {
            this.internalEntities = new DcEntityCollection(this);

            this.fieldText = this.internalEntities.Add<System.Collections.Generic.List<System.String>>("HeaderAppearanceType.Text");
            this.fieldResourceManagerName = this.internalEntities.Add<System.String>("HeaderAppearanceType.ResourceManagerName");
            this.fieldImageName = this.internalEntities.Add<System.String>("HeaderAppearanceType.ImageName");
            this.fieldForeColor = this.internalEntities.Add<System.String>("HeaderAppearanceType.ForeColor");
            this.fieldBackColor = this.internalEntities.Add<System.String>("HeaderAppearanceType.BackColor");
            this.fieldCaption = this.internalEntities.Add<System.String>("HeaderAppearanceType.Caption");
            this.fieldContextValue = this.internalEntities.Add<System.String>("HeaderAppearanceType.ContextValue");
            this.fieldValue = this.internalEntities.Add<System.String>("HeaderAppearanceType.Value");
            this.fieldConditionOperator = this.internalEntities.Add<System.Int32>("HeaderAppearanceType.ConditionOperator");
            this.ConditionOperator = 0;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext
        {
            get
            {
                return this.internalEntities;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public virtual System.Int32 ConditionOperator
        {
            get
            {
                return this.fieldConditionOperator.ContextItemValue;
            }
            set
            {
                this.fieldConditionOperator.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String Value
        {
            get
            {
                return this.fieldValue.ContextItemValue;
            }
            set
            {
                this.fieldValue.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String ContextValue
        {
            get
            {
                return this.fieldContextValue.ContextItemValue;
            }
            set
            {
                this.fieldContextValue.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String Caption
        {
            get
            {
                return this.fieldCaption.ContextItemValue;
            }
            set
            {
                this.fieldCaption.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String BackColor
        {
            get
            {
                return this.fieldBackColor.ContextItemValue;
            }
            set
            {
                this.fieldBackColor.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String ForeColor
        {
            get
            {
                return this.fieldForeColor.ContextItemValue;
            }
            set
            {
                this.fieldForeColor.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String ImageName
        {
            get
            {
                return this.fieldImageName.ContextItemValue;
            }
            set
            {
                this.fieldImageName.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String ResourceManagerName
        {
            get
            {
                return this.fieldResourceManagerName.ContextItemValue;
            }
            set
            {
                this.fieldResourceManagerName.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public virtual System.Collections.Generic.List<System.String> Text
        {
            get
            {
                return this.fieldText.ContextItemValue;
            }
            set
            {
                this.fieldText.ContextItemValue = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/PresentationTemplate.xsd")]
    public class HeaderType : CommonComponents.Shared.IDataContextContainer
    {
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<HeaderAppearanceType>> fieldAppearance;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldName;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldCaption;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Int32> fieldPosition;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldVisible;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldShowInHeadline;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldFormat;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldFixed;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldFixedIndicator;

        public HeaderType()
        {
            this.internalEntities = new DcEntityCollection(this);

            this.fieldFixedIndicator = this.internalEntities.Add<System.Boolean>("HeaderType.FixedIndicator");
            this.fieldFixed = this.internalEntities.Add<System.Boolean>("HeaderType.Fixed");
            this.fieldFormat = this.internalEntities.Add<System.String>("HeaderType.Format");
            this.fieldShowInHeadline = this.internalEntities.Add<System.Boolean>("HeaderType.ShowInHeadline");
            this.fieldVisible = this.internalEntities.Add<System.Boolean>("HeaderType.Visible");
            this.fieldPosition = this.internalEntities.Add<System.Int32>("HeaderType.Position");
            this.fieldCaption = this.internalEntities.Add<System.String>("HeaderType.Caption");
            this.fieldName = this.internalEntities.Add<System.String>("HeaderType.Name");
            this.fieldAppearance = this.internalEntities.Add<System.Collections.Generic.List<CommonComponents.Templates.Types.HeaderAppearanceType>>("HeaderType.Appearance");
            this.ShowInHeadline = false;
            this.Fixed = false;
            this.FixedIndicator = true;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext
        {
            get
            {
                return this.internalEntities;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Appearance")]
        public virtual System.Collections.Generic.List<HeaderAppearanceType> Appearance
        {
            get
            {
                return this.fieldAppearance.ContextItemValue;
            }
            set
            {
                this.fieldAppearance.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String Name
        {
            get
            {
                return this.fieldName.ContextItemValue;
            }
            set
            {
                this.fieldName.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String Caption
        {
            get
            {
                return this.fieldCaption.ContextItemValue;
            }
            set
            {
                this.fieldCaption.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.Int32 Position
        {
            get
            {
                return this.fieldPosition.ContextItemValue;
            }
            set
            {
                this.fieldPosition.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.Boolean Visible
        {
            get
            {
                return this.fieldVisible.ContextItemValue;
            }
            set
            {
                this.fieldVisible.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public virtual System.Boolean ShowInHeadline
        {
            get
            {
                return this.fieldShowInHeadline.ContextItemValue;
            }
            set
            {
                this.fieldShowInHeadline.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String Format
        {
            get
            {
                return this.fieldFormat.ContextItemValue;
            }
            set
            {
                this.fieldFormat.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public virtual System.Boolean Fixed
        {
            get
            {
                return this.fieldFixed.ContextItemValue;
            }
            set
            {
                this.fieldFixed.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public virtual System.Boolean FixedIndicator
        {
            get
            {
                return this.fieldFixedIndicator.ContextItemValue;
            }
            set
            {
                this.fieldFixedIndicator.ContextItemValue = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/NavigatorTemplate.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("NavigatorTemplatesContainer", Namespace="http://CommonComponents/Templates/NavigatorTemplate.xsd", IsNullable=false)]
    public class NavigatorTemplateContainerType : TemplateContainerType
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<NavigatorTemplateType>> fieldNavigatorTemplate;

        public NavigatorTemplateContainerType()
        {
            this.fieldNavigatorTemplate = this.internalEntities.Add<System.Collections.Generic.List<NavigatorTemplateType>>("NavigatorTemplateContainerType.NavigatorTemplate");
        }

        [System.Xml.Serialization.XmlElementAttribute("NavigatorTemplate")]
        public virtual System.Collections.Generic.List<NavigatorTemplateType> NavigatorTemplate
        {
            get
            {
                return this.fieldNavigatorTemplate.ContextItemValue;
            }
            set
            {
                this.fieldNavigatorTemplate.ContextItemValue = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/NavigatorTemplate.xsd")]
    public class NavigatorTemplateType : TemplateType
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<NavigatorParameterType>> fieldParameters;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<RequestType>> fieldRequest;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<TemplateRefType>> fieldOperationReference;

        public NavigatorTemplateType()
        {
            this.fieldParameters = this.internalEntities.Add<System.Collections.Generic.List<NavigatorParameterType>>("NavigatorTemplateType.Parameters");
            this.fieldOperationReference = this.internalEntities.Add<System.Collections.Generic.List<TemplateRefType>>("NavigatorTemplateType.OperationReference");
            this.fieldRequest = this.internalEntities.Add<System.Collections.Generic.List<RequestType>>("NavigatorTemplateType.Request");
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Parameter", IsNullable=false)]
        public virtual System.Collections.Generic.List<NavigatorParameterType> Parameters
        {
            get
            {
                return this.fieldParameters.ContextItemValue;
            }
            set
            {
                this.fieldParameters.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Request")]
        public virtual System.Collections.Generic.List<RequestType> Request
        {
            get
            {
                return this.fieldRequest.ContextItemValue;
            }
            set
            {
                this.fieldRequest.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("OperationReference")]
        public virtual System.Collections.Generic.List<TemplateRefType> OperationReference
        {
            get
            {
                return this.fieldOperationReference.ContextItemValue;
            }
            set
            {
                this.fieldOperationReference.ContextItemValue = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/NavigatorTemplate.xsd")]
    public class NavigatorParameterType : TemplateSimpleParameterType
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldinName;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldoutName;

        public NavigatorParameterType()
        {
            this.fieldinName = this.internalEntities.Add<System.String>("NavigatorParameterType.inName");
            this.fieldoutName = this.internalEntities.Add<System.String>("NavigatorParameterType.outName");
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String inName
        {
            get
            {
                return this.fieldinName.ContextItemValue;
            }
            set
            {
                this.fieldinName.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String outName
        {
            get
            {
                return this.fieldoutName.ContextItemValue;
            }
            set
            {
                this.fieldoutName.ContextItemValue = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/NavigatorTemplate.xsd")]
    public class RequestType : CommonComponents.Shared.IDataContextContainer
    {
        protected CommonComponents.Shared.DcEntityCollection internalEntities;
        protected internal CommonComponents.Shared.ITypedDataContextItem<TemplateRefType> fieldQueryReference;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<TemplateRefType>> fieldConditionReference;
        protected internal CommonComponents.Shared.ITypedDataContextItem<TemplateRefType> fieldResultReference;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<TemplateRefType>> fieldPresentationReference;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<TemplateRefType>> fieldOperationReference;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldName;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldSelectName;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Boolean> fieldCanExecute;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.String> fieldCaption;

        public RequestType()
        {
            this.internalEntities = new DcEntityCollection(this);

            this.fieldCaption = this.internalEntities.Add<System.String>("RequestType.Caption");
            this.fieldCanExecute = this.internalEntities.Add<System.Boolean>("RequestType.CanExecute");
            this.fieldSelectName = this.internalEntities.Add<System.String>("RequestType.SelectName");
            this.fieldName = this.internalEntities.Add<System.String>("RequestType.Name");
            this.fieldOperationReference = this.internalEntities.Add<System.Collections.Generic.List<TemplateRefType>>("RequestType.OperationReference");
            this.fieldPresentationReference = this.internalEntities.Add<System.Collections.Generic.List<TemplateRefType>>("RequestType.PresentationReference");
            this.fieldResultReference = this.internalEntities.Add<TemplateRefType>("RequestType.ResultReference");
            this.fieldConditionReference = this.internalEntities.Add<System.Collections.Generic.List<TemplateRefType>>("RequestType.ConditionReference");
            this.fieldQueryReference = this.internalEntities.Add<TemplateRefType>("RequestType.QueryReference");
            this.Name = "";
            this.SelectName = "";
            this.CanExecute = false;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual CommonComponents.Shared.IDataContext InternalContext
        {
            get
            {
                return this.internalEntities;
            }
        }

        public virtual TemplateRefType QueryReference
        {
            get
            {
                return this.fieldQueryReference.ContextItemValue;
            }
            set
            {
                this.fieldQueryReference.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ConditionReference")]
        public virtual System.Collections.Generic.List<TemplateRefType> ConditionReference
        {
            get
            {
                return this.fieldConditionReference.ContextItemValue;
            }
            set
            {
                this.fieldConditionReference.ContextItemValue = value;
            }
        }

        public virtual TemplateRefType ResultReference
        {
            get
            {
                return this.fieldResultReference.ContextItemValue;
            }
            set
            {
                this.fieldResultReference.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PresentationReference")]
        public virtual System.Collections.Generic.List<TemplateRefType> PresentationReference
        {
            get
            {
                return this.fieldPresentationReference.ContextItemValue;
            }
            set
            {
                this.fieldPresentationReference.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("OperationReference")]
        public virtual System.Collections.Generic.List<TemplateRefType> OperationReference
        {
            get
            {
                return this.fieldOperationReference.ContextItemValue;
            }
            set
            {
                this.fieldOperationReference.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public virtual System.String Name
        {
            get
            {
                return this.fieldName.ContextItemValue;
            }
            set
            {
                this.fieldName.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public virtual System.String SelectName
        {
            get
            {
                return this.fieldSelectName.ContextItemValue;
            }
            set
            {
                this.fieldSelectName.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public virtual System.Boolean CanExecute
        {
            get
            {
                return this.fieldCanExecute.ContextItemValue;
            }
            set
            {
                this.fieldCanExecute.ContextItemValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public virtual System.String Caption
        {
            get
            {
                return this.fieldCaption.ContextItemValue;
            }
            set
            {
                this.fieldCaption.ContextItemValue = value;
            }
        }
    }
}
