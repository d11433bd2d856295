using GARVANEX;
using System;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo
{
    /// <summary>
    /// Contains information about a <see cref="SubsystemComponentInfo"/> that also includes
    /// subsystem component version information.
    /// </summary>
    public class VersioningAwareSubsystemComponentInfo : SubsystemComponentInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VersioningAwareSubsystemComponentInfo"/> class
        /// </summary>
        /// <param name="subsystemComponentType">Type of subsystem component</param>
        /// <param name="subsystemComponentVersion">Type of subsystem component version information</param>
        public VersioningAwareSubsystemComponentInfo(
            TypeOfSubsystemComponent subsystemComponentType,
            SubsystemComponentVersionInfo subsystemComponentVersion)
            : base(subsystemComponentType)
        {
            // Version information is required here, unlike the provider type name and the data
            // stored inside it.
            ArgumentsChecker.ThrowIfIsNull(subsystemComponentVersion, "subsystemComponentVersion");
            SubsystemComponentVersion = subsystemComponentVersion;
        }

        /// <summary>
        /// Gets subsystem component version information
        /// </summary>
        public SubsystemComponentVersionInfo SubsystemComponentVersion { get; private set; }
    }
}
