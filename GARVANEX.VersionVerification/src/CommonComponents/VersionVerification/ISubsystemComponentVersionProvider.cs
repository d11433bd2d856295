using System;

namespace CommonComponents.VersionVerification
{
    /// <summary>
    /// Resolves the version of one subsystem component from the initialization data its configuration entry gives.
    /// </summary>
    public interface ISubsystemComponentVersionProvider
    {
        Version GetComponentVersion(object versionProviderInitializationData);
    }
}
