using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    /// <summary>
    /// Represents <see cref="ConfigurationSection"/> within host boundaries.
    /// </summary>
    public sealed class ConfigurationSectionInfo
    {
        /// <summary>
        /// The type is captured once at construction; a null section throws here, when GetType is
        /// called on it.
        /// </summary>
        private System.Type sectionType;
        private ConfigurationSection section;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationSectionInfo"/> class.
        /// </summary>
        /// <param name="section">The section.</param>
        public ConfigurationSectionInfo( ConfigurationSection section )
        {
            this.section = section;
            this.sectionType = section.GetType();
        }

        /// <summary>
        /// Gets the section.
        /// </summary>
        /// <value>The section.</value>
        public ConfigurationSection Section { get { return section; } }

        /// <summary>
        /// Gets the type of the section.
        /// </summary>
        /// <value>The type of the section.</value>
        public System.Type SectionType { get { return sectionType; } }

        /// <summary>
        /// Gets the name of the section.
        /// </summary>
        /// <value>The name of the section.</value>
        public string SectionName { get { return section.SectionInformation.SectionName; } }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { return section.SectionInformation.Name; } }
    }
}
