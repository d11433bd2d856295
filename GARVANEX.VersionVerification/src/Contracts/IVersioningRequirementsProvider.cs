using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements;

namespace GARVANEX.VersionVerification.Contracts
{
    /// <summary>
    /// Defines an object that holds a subsystem versioning requirements configuration section and that can give access to the information it contains
    /// </summary>
    public interface IVersioningRequirementsProvider
    {
        /// <summary>
        /// Returns a root element for a subsystem's versioning requirements object tree
        /// </summary>
        /// <returns>
        /// An object tree with version requirements for a lot of subsystems with components inits
        /// </returns>
        RequirementsAwareSubsystemsInfo GetSubsystemsVersioningRequirements();
    }
}
