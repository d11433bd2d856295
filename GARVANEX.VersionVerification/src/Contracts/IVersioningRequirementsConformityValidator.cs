using GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements;

namespace GARVANEX.VersionVerification.Contracts
{
    /// <summary>
    /// Defines an object whose principal responsibility is to check if the versioning info. for an subsystem of components is conform respect an specification of requirements for different component versions
    /// </summary>
    public interface IVersioningRequirementsConformityValidator
    {
        /// <summary>
        /// Verifies if the currently configured subsystem of components, with certain versions, is valid respect a versioning requirements specification
        /// </summary>
        /// <param name="currentlyConfiguredSubsystems">A subsystem components versioning info. object tree reflecting the versioning configuration</param>
        /// <param name="requirementsForVersionsOfSubsystemComponents">A subsystem components versioning requirements object tree with the requirements: which versions are valid for certain components</param>
        /// <returns>true if the versioning configuration for the components in the subsystem conforms the requirements; false otherwise</returns>
        bool VerifyCoherenceOfSubsystemComponentsVersions(VersioningAwareSubsystemsInfo currentlyConfiguredSubsystems,
                                                          RequirementsAwareSubsystemsInfo requirementsForVersionsOfSubsystemComponents);
    }
}
