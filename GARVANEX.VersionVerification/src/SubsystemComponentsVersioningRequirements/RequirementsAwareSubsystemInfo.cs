using GARVANEX;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GARVANEX.Common;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements
{
    /// <summary>
    /// Holds information about a subsystem, its components as well as information about other subsystems'
    /// components
    /// </summary>
    public class RequirementsAwareSubsystemInfo : SubsystemInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RequirementsAwareSubsystemInfo"/> class
        /// </summary>
        /// <param name="name">Name of the subsystem</param>
        /// <param name="componentsInfo">Set of subsystem components of to be inserted into a newly created subsystem info object</param>
        /// <param name="requirementsForOtherSubsystems">Contains components of other subsystems that this subsystem depends on</param>
        public RequirementsAwareSubsystemInfo(string name, IEnumerable<RequirementsAwareSubsystemComponentInfo> componentsInfo, IEnumerable<UntiedComponentVersionRequirement> requirementsForOtherSubsystems)
            : base(name, CollectionsConverter.ConvertCollection<RequirementsAwareSubsystemComponentInfo, SubsystemComponentInfo>(componentsInfo))
        {
            // The requirements are copied into a list and exposed read-only, so later changes to
            // the source do not reach this object. Null input is not checked here and would fail
            // in the List constructor.
            var asList = new List<UntiedComponentVersionRequirement>(requirementsForOtherSubsystems);
            RequirementsForOtherSubsystems = asList.AsReadOnly();
        }

        /// <summary>
        /// Gets set of components of other subsystems along with version restrictions imposed by 
        /// this subsystem.
        /// </summary>
        public ReadOnlyCollection<UntiedComponentVersionRequirement> RequirementsForOtherSubsystems { get; private set; }
    }
}
