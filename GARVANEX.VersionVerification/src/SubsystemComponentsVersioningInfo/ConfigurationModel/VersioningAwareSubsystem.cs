using System.Configuration;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo.ConfigurationModel
{
    /// <summary>
    /// Defines a version-aware subsystem configuration section
    /// containing information on version-aware components.
    /// </summary>
    public class VersioningAwareSubsystem : ConfigurationElement
    {
        /// <summary>
        /// Gets the name of the subsystem.
        /// </summary>
        [ConfigurationProperty(NamesOfConfigurationAttributesAndElements.NameOfTheNameAttribute, IsRequired=true, IsKey=true)]
        public string Name
        {
            // The name is the key used by VersioningAwareSubsystemCollection, so it must be unique
            // within the section.
            get { return (string)this[NamesOfConfigurationAttributesAndElements.NameOfTheNameAttribute]; }
        }

        /// <summary>
        /// Gets the components info.
        /// </summary>
        [ConfigurationProperty(
            NamesOfConfigurationAttributesAndElements.ComponentsCollectionElementName, 
            IsDefaultCollection=true)]
        public VersioningAwareComponentCollection Components
        {
            // IsDefaultCollection lets component elements appear directly inside the subsystem
            // element.
            get { 
                return (VersioningAwareComponentCollection)
                       this[NamesOfConfigurationAttributesAndElements.ComponentsCollectionElementName]; }
        }
    }
}
