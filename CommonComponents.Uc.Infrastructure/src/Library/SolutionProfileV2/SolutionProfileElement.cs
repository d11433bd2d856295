using System.Xml.Serialization;
namespace CommonComponents.Uc.Infrastructure.Library.SolutionProfileV2
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/pag/cab-profile/2.0")]
    [System.Xml.Serialization.XmlRootAttribute("SolutionProfile", Namespace="http://schemas.microsoft.com/pag/cab-profile/2.0", IsNullable=false)]
    public partial class SolutionProfileElement
    {
        private SectionElement[] sectionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Section")]
        public SectionElement[] Section
        {
            get
            {
                return this.sectionField;
            }
            set
            {
                this.sectionField = value;
            }
        }
    }
}
