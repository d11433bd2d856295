using GARVANEX.VersionVerification;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel
{
    /// <summary>
    /// Represents a subsection in the versioning part in configuration file
    /// that contains requirements for the subsystem which includes the 
    /// subsection
    /// </summary>
    public class RequirementsToSelfAwareSubsystem : System.Configuration.ConfigurationElement
    {
        /// <summary>
        /// Gets the name of the subsystem
        /// </summary>
        [System.Configuration.ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            // This is the required key attribute, so two subsystem elements in one collection
            // cannot share a name.
            get { return (string)base["name"]; }
        }

        /// <summary>
        /// Gets list of components of the subsystem
        /// </summary>
        [System.Configuration.ConfigurationProperty("components", IsDefaultCollection = true)]
        public RequirementsAwareComponentCollection Components
        {
            // As the default collection, component elements can sit directly under the subsystem
            // element without a wrapping "components" element.
            get { return (RequirementsAwareComponentCollection)base["components"]; }
        }
    }
}
