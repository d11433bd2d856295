using System.Collections.Generic;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo
{
    /// <summary>
    /// Represents information about all subsystems as well as the components of subsystems.
    /// How precisely version information is retrieved from all subsystems' components is defined externally.
    /// </summary>
    public class VersioningAwareSubsystemsInfo : SubsystemsInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VersioningAwareSubsystemsInfo"/> class
        /// </summary>
        /// <param name="infoForSubsystems">Subsystem metadata info to be inserted into a newly created subsystem metadata info object</param>
        public VersioningAwareSubsystemsInfo(IEnumerable<VersioningAwareSubsystemInfo> infoForSubsystems)
            : base(CollectionsConverter.ConvertCollection<VersioningAwareSubsystemInfo, SubsystemInfo>(infoForSubsystems))
        {
        }

        /// <summary>
        /// Walks the collection of information for subsystems and resolves versions of every subsystem's components.
        /// </summary>
        public void ResolveVersionsOfAllSubsystemComponents()
        {
            // A null subsystem list is treated as having nothing to resolve.
            if (null == Subsystems)
            {
                return;
            }

            foreach (VersioningAwareSubsystemInfo subsystem in Subsystems)
            {
                // Resolution stops at the first component whose provider throws. Components not
                // reached keep their unresolved state.
                subsystem.ResolveVersionsOfAllComponents();
            }
        }
        
        /// <summary>
        /// Check if we can successfully resolve versions for all subsystem components
        /// </summary>
        /// <returns>True if we can successfully resolve versions for all subsystem components, False otherwise</returns>
        public bool SuccessfullyResolvedAllVersionsOfAllSubsystemComponents()
        {
            if (null == Subsystems)
            {
                // With no subsystems at all, every version counts as resolved.
                return true;
            }

            foreach (VersioningAwareSubsystemInfo subsystemInfo in Subsystems)
            {
                if (null != subsystemInfo.ComponentsInfo)
                {
                    // This cast assumes every component is a
                    // VersioningAwareSubsystemComponentInfo. Any other type throws
                    // InvalidCastException.
                    foreach (VersioningAwareSubsystemComponentInfo subsystemComponentInfo in subsystemInfo.ComponentsInfo)
                    {
                        // This reads only the cached flag and does not try to resolve; call
                        // ResolveVersionsOfAllSubsystemComponents first.
                        if (!subsystemComponentInfo.SubsystemComponentVersion.VersionResolvedSuccessfully)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
