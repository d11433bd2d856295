using System;

using GARVANEX.Common.Utils;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements
{
  ///<summary>
  /// Incapsulates the information about subsystem component versioning requirement - 
  /// component type and versioning requirement itself.
  ///</summary>
  [CLSCompliant(false)]
  public class RequirementsAwareSubsystemComponentInfo : SubsystemComponentInfo
  {
    /// <summary>
    /// Constructor - mostly just keeps its arguments as class members or throws an exception in case of an invalid input.
    /// </summary>
    /// <param name="subsystemComponentType">The type of the component we keep versioning requirement for.</param>
    /// <param name="subsystemComponentVersionRequirement">The requirement itself.</param>
    public RequirementsAwareSubsystemComponentInfo(TypeOfSubsystemComponent subsystemComponentType, 
      SubsystemComponentVersionRequirement subsystemComponentVersionRequirement) :
      base(subsystemComponentType)
    {
      // A component without a requirement is rejected, so the SubsystemComponentVersionRequirement
      // property is never null.
      ArgumentsChecker.ThrowIfIsNull(subsystemComponentVersionRequirement, "subsystemComponentVersionRequirement");

      SubsystemComponentVersionRequirement = subsystemComponentVersionRequirement;
    }

    /// <summary>
    /// Defines the versioning requirement of the component this info object represents. Set from this object's constructor.
    /// </summary>
    public SubsystemComponentVersionRequirement SubsystemComponentVersionRequirement { get; private set; }
  }
}
