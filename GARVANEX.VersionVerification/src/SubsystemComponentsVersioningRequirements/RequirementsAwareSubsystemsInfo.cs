using System;
using System.Collections.Generic;

using GARVANEX.Common.Utils;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements
{
  ///<summary>
  /// All we could need to know regarding versioning requirements on all available components of all 
  /// available subsystems.
  ///</summary>
  [CLSCompliant(false)]
  public class RequirementsAwareSubsystemsInfo : SubsystemsInfo
  {
    ///<summary>
    /// The constructor.
    ///</summary>
    ///<param name="infoForSubsystems">
    /// Information regarding all subsystems. Its Subsystems collection will be copied, so no reference is kept.
    ///</param>
    public RequirementsAwareSubsystemsInfo(IEnumerable<RequirementsAwareSubsystemInfo> infoForSubsystems) :
      base(CollectionsConverter.ConvertCollection<RequirementsAwareSubsystemInfo, SubsystemInfo>(infoForSubsystems))
    {
    }
  }
}
