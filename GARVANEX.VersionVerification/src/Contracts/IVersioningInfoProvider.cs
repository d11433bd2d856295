using GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo;

namespace GARVANEX.VersionVerification.Contracts
{
    /// <summary>
    /// Defines an object that holds a subsystem versioning info configuration section and that can give access to the information it contains
    /// </summary>
    public interface IVersioningInfoProvider
    {
        /// <summary>
        /// Returns a subsystem with component versioning information object tree
        /// </summary>
        /// <returns>
        /// An object tree with version information about a lot of subsystems with components inits
        /// </returns>
        VersioningAwareSubsystemsInfo GetSubsystemsVersioningInfo();
    }
}
