/*
 * Defines XML-serializable result configuration and result target types whose values live in a
 * data-context collection rather than in plain fields. ResultConfigType only creates its empty
 * collection. ResultTargetType registers name, type and Config items in its constructor, routes
 * each property's get and set through the matching item, and exposes the collection as
 * InternalContext.
 */
namespace CommonComponents.Templates.Types
{
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/ResultTemplate.xsd")]
    public class ResultConfigType:
        global::CommonComponents.Shared.IDataContextContainer
    {
        protected global::CommonComponents.Shared.DcEntityCollection internalEntities;

        /// <remarks/>
        public ResultConfigType()
        {
            // No items are registered here, so a config exposes an empty context through
            // InternalContext.
            internalEntities = new global::CommonComponents.Shared.DcEntityCollection(this);
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual global::CommonComponents.Shared.IDataContext InternalContext
        {
            get
            {
                return this.internalEntities;
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/ResultTemplate.xsd")]
    public class ResultTargetType:
        global::CommonComponents.Shared.IDataContextContainer
    {
        protected internal global::CommonComponents.Shared.ITypedDataContextItem<global::CommonComponents.Templates.Types.ResultConfigType> fieldConfig;

        protected internal global::CommonComponents.Shared.ITypedDataContextItem<string> fieldtype;

        protected internal global::CommonComponents.Shared.ITypedDataContextItem<string> fieldname;

        protected global::CommonComponents.Shared.DcEntityCollection internalEntities;

        /// <remarks/>
        public ResultTargetType()
        {
            // The collection must exist before the Add calls, because each Add returns the typed
            // item that backs one property. Each key combines the class and member name, for
            // example ResultTargetType.name.
            internalEntities = new global::CommonComponents.Shared.DcEntityCollection(this);
            fieldname = internalEntities.Add<string>("ResultTargetType.name");
            fieldtype = internalEntities.Add<string>("ResultTargetType.type");
            fieldConfig = internalEntities.Add<global::CommonComponents.Templates.Types.ResultConfigType>("ResultTargetType.Config");
        }

        /// <summary>
        /// XmlIgnore keeps the context out of serialized XML, so only name, type and Config appear
        /// there, with name and type as attributes.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual global::CommonComponents.Shared.IDataContext InternalContext
        {
            get
            {
                return this.internalEntities;
            }
        }


		/// <summary>
		/// Config has no serialization attribute, so XmlSerializer maps it as a child element; its
		/// value is stored in the item registered under ResultTargetType.Config.
		/// </summary>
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
