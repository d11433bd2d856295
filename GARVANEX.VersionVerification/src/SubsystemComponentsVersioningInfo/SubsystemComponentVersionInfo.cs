using GARVANEX;
using System;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification;
using GARVANEX.VersionVerification.VersionResolving;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo
{
    /// <summary>
    /// Contains information about subsystem component version
    /// </summary>
    public class SubsystemComponentVersionInfo
    {
        /// <summary>
        /// Initilizes a new instance of <see cref="SubsystemComponentVersionInfo"/> class
        /// </summary>
        /// <param name="typeOfSubsystemComponentVersionProvider">Type of subsystem component</param>
        /// <param name="subsystemComponentVersionProviderInitializationData">Subsystem component initilaization data</param>
        public SubsystemComponentVersionInfo(string typeOfSubsystemComponentVersionProvider, object subsystemComponentVersionProviderInitializationData)
        {
            TypeOfSubsystemComponentVersionProvider = typeOfSubsystemComponentVersionProvider;
            SubsystemComponentVersionProviderInitializationData = subsystemComponentVersionProviderInitializationData;
        }

        /// <summary>
        /// Resolves version of subsystem component by calling its GetComponentVersion method
        /// </summary>
        /// <returns>version of subsystems component</returns>
        public Version ResolveVersion()
        {
            // The version is resolved once and cached. A failed resolution throws before the flag
            // is set, so the next call tries again.
            if (!VersionResolvedSuccessfully)
            {
                cacheForResolvedVersion = VersionResolver.GetComponentVersion(
                    TypeOfSubsystemComponentVersionProvider,
                    SubsystemComponentVersionProviderInitializationData);
                // The flag is set even when the provider returns null, so a null version also
                // counts as resolved.
                VersionResolvedSuccessfully = true;
            }

            return cacheForResolvedVersion;
        }

        /// <summary>
        /// Gets value identifying initialization data for component. Might be null.
        /// </summary>
        public object SubsystemComponentVersionProviderInitializationData { get; private set; }

        /// <summary>
        /// Gets the name of the type which implements ISubsystemComponentVersionProvider interface and which
        /// should be used to obtain version of the subsystem component.
        /// </summary>
        public string TypeOfSubsystemComponentVersionProvider { get; private set; }

        /// <summary>
        /// Gets a value indicating whether version has been resolved successfully
        /// </summary>
        public bool VersionResolvedSuccessfully { get; private set; }

        private Version cacheForResolvedVersion;
    }
}
