/*
 * Defines the XML-serializable presentation template and its container. Instead of holding plain
 * fields, each property is backed by an item that the constructor registers in the inherited
 * internalEntities context under a fixed key such as "PresentationTemplateType.Header". The
 * getters and setters then read and write that item's value. The data therefore lives in that
 * context, and each item must be registered before its property is first used.
 */
namespace CommonComponents.Templates.Types
{
    using System.Xml.Serialization;
    using CommonComponents.Shared;

    /// <summary>
    /// A presentation template: the grid layout and the column headers of a navigator request's result.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/PresentationTemplate.xsd")]
    public class PresentationTemplateType : TemplateType
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<DisplayLayoutType> fieldDisplayLayout;
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<HeaderType>> fieldHeader;

        public PresentationTemplateType()
        {
            this.fieldHeader = this.internalEntities.Add<System.Collections.Generic.List<HeaderType>>("PresentationTemplateType.Header");
            this.fieldDisplayLayout = this.internalEntities.Add<DisplayLayoutType>("PresentationTemplateType.DisplayLayout");
            // The default layout is assigned only after both items are registered, because the
            // setter writes through fieldDisplayLayout. Header gets no value here, so it holds
            // whatever the new item starts with.
            this.DisplayLayout = new DisplayLayoutType();
        }

        public virtual DisplayLayoutType DisplayLayout
        {
            get
            {
                return this.fieldDisplayLayout.ContextItemValue;
            }
            set
            {
                this.fieldDisplayLayout.ContextItemValue = value;
            }
        }

        /// <summary>
        /// With this attribute each list entry is written as a repeated Header element, with no
        /// wrapping element around the list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Header")]
        public virtual System.Collections.Generic.List<HeaderType> Header
        {
            get
            {
                return this.fieldHeader.ContextItemValue;
            }
            set
            {
                this.fieldHeader.ContextItemValue = value;
            }
        }
    }

    /// <summary>
    /// The container of presentation templates that navigator requests refer to.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://CommonComponents/Templates/PresentationTemplate.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("PresentationTemplatesContainer", Namespace="http://CommonComponents/Templates/PresentationTemplate.xsd", IsNullable=false)]
    public class PresentationTemplateContainerType : TemplateContainerType
    {
        protected internal CommonComponents.Shared.ITypedDataContextItem<System.Collections.Generic.List<PresentationTemplateType>> fieldPresentationTemplate;

        public PresentationTemplateContainerType()
        {
            // Only the list's item is registered and no list is assigned, unlike DisplayLayout
            // above, so PresentationTemplate can be null; the activator checks for that before
            // copying it.
            this.fieldPresentationTemplate = this.internalEntities.Add<System.Collections.Generic.List<PresentationTemplateType>>("PresentationTemplateContainerType.PresentationTemplate");
        }

        [System.Xml.Serialization.XmlElementAttribute("PresentationTemplate")]
        public virtual System.Collections.Generic.List<PresentationTemplateType> PresentationTemplate
        {
            get
            {
                return this.fieldPresentationTemplate.ContextItemValue;
            }
            set
            {
                this.fieldPresentationTemplate.ContextItemValue = value;
            }
        }
    }
}
