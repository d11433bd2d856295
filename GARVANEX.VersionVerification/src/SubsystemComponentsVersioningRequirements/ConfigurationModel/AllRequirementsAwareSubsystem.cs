using System.Configuration;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel
{
    /// <summary>
    /// Defines a requirements-aware subsystem configuration section
    /// containing information on version-aware components.
    /// </summary>
    public class AllRequirementsAwareSubsystem : ConfigurationElement
    {
        /// <summary>
        /// Gets the name of the subsystem.
        /// </summary>
        [ConfigurationProperty(NamesOfConfigurationAttributesAndElements.NameOfTheNameAttribute, IsRequired=true, IsKey=true)]
        public string Name
        {
            get { return (string)this[NamesOfConfigurationAttributesAndElements.NameOfTheNameAttribute]; }
        }

        /// <summary>
        /// Gets the components info.
        /// </summary>
        [ConfigurationProperty(
            NamesOfConfigurationAttributesAndElements.ComponentsCollectionElementName, 
            IsDefaultCollection=true)]
        public RequirementsAwareComponentCollection Components
        {
            // IsDefaultCollection lets component elements appear directly inside the subsystem
            // element.
            get { 
                return (RequirementsAwareComponentCollection)
                       this[NamesOfConfigurationAttributesAndElements.ComponentsCollectionElementName]; }
        }

        /// <summary>
        /// Gets requirements on versions of other subsystems.
        /// </summary>
        [ConfigurationProperty(
            NamesOfConfigurationAttributesAndElements.RequirementsForOtherSubsystemsElementName, 
            IsDefaultCollection = false, IsRequired=false)]
        public RequirementsToSelfAwareSubsystemCollection RequirementsForOtherSubsystems
        {
            // This collection is optional; callers treat an absent set of requirements as having
            // none.
            get 
            { 
                return (RequirementsToSelfAwareSubsystemCollection)
                    this[NamesOfConfigurationAttributesAndElements.RequirementsForOtherSubsystemsElementName];
            }
        }
    }
}
