namespace CommonComponents.Templates.Types
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/ResultTemplate.xsd")]
    public class ResultPipeType:
        global::CommonComponents.Shared.IDataContextContainer
    {
        protected internal global::CommonComponents.Shared.ITypedDataContextItem<global::CommonComponents.Templates.Types.ResultConfigType> fieldConfig;

        protected internal global::CommonComponents.Shared.ITypedDataContextItem<global::System.Collections.Generic.List<string>> fieldText;

        protected internal global::CommonComponents.Shared.ITypedDataContextItem<string> fieldtype;

        protected internal global::CommonComponents.Shared.ITypedDataContextItem<string> fieldname;

        protected global::CommonComponents.Shared.DcEntityCollection internalEntities;

        /// <remarks/>
        public ResultPipeType()
        {
            internalEntities = new global::CommonComponents.Shared.DcEntityCollection(this);
            fieldname = internalEntities.Add<string>("ResultPipeType.name");
            fieldtype = internalEntities.Add<string>("ResultPipeType.type");
            fieldText = internalEntities.Add<global::System.Collections.Generic.List<string>>("ResultPipeType.Text");
            fieldConfig = internalEntities.Add<global::CommonComponents.Templates.Types.ResultConfigType>("ResultPipeType.Config");
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual global::CommonComponents.Shared.IDataContext InternalContext
        {
            get
            {
                return this.internalEntities;
            }
        }


		public virtual global::CommonComponents.Templates.Types.ResultConfigType Config
		{
			get
			{
				return this.fieldConfig.ContextItemValue;
			}
			set
			{
				this.fieldConfig.ContextItemValue = value;
			}
		}

		[global::System.Xml.Serialization.XmlTextAttribute()]
		public virtual global::System.Collections.Generic.List<string> Text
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

		[global::System.Xml.Serialization.XmlAttributeAttribute()]
		public virtual string type
		{
			get
			{
				return this.fieldtype.ContextItemValue;
			}
			set
			{
				this.fieldtype.ContextItemValue = value;
			}
		}

		[global::System.Xml.Serialization.XmlAttributeAttribute()]
		public virtual string name
		{
			get
			{
				return this.fieldname.ContextItemValue;
			}
			set
			{
				this.fieldname.ContextItemValue = value;
			}
		}
    }
}
