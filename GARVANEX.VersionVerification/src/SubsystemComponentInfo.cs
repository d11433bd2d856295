using System;

namespace GARVANEX.VersionVerification
{
  ///<summary>
  /// Holds information regarding a subsystem's component - its type.
  ///</summary>
  [CLSCompliant(false)]
  public class SubsystemComponentInfo
  {
    ///<summary>
    /// The constructor - it's here to setup the property initialized with its value.
    ///</summary>
    public SubsystemComponentInfo(TypeOfSubsystemComponent subsystemComponentType)
    {
      // The component type is fixed once set here; only derived classes can change it.
      SubsystemComponentType = subsystemComponentType;
    }

    /// <summary>
    /// Defines the type of the subsystem component this info is about. Set from this object's constructor.
    /// </summary>
    public TypeOfSubsystemComponent SubsystemComponentType { get; protected set; }
  }
}
