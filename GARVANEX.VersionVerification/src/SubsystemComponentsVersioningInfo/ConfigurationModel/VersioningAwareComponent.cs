using System;
using System.Configuration;

using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Exceptions;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo.ConfigurationModel
{
  ///<summary>
  /// Represents a subsystem component with its provider - the way we can find out the component's version.
  ///</summary>
  [CLSCompliant(false)]
  public class VersioningAwareComponent : ConfigurationElement
  {
    ///<summary>
    /// The type of the component.
    ///</summary>
    [ConfigurationProperty(
      NamesOfConfigurationAttributesAndElements.TypeAttributeName, IsRequired = true, IsKey = true
    )]
    public TypeOfSubsystemComponent ComponentType
    {
      get
      {
        // The type attribute is required and is the key of the element.
        return (TypeOfSubsystemComponent)this[NamesOfConfigurationAttributesAndElements.TypeAttributeName];
      }
    }

    ///<summary>
    /// Specifies the way of finding out the version of this component, actually.
    ///</summary>
    [ConfigurationProperty(
      NamesOfConfigurationAttributesAndElements.VersionElementName, IsRequired = true, IsKey = false
    )]
    public ComponentVersion ComponentVersion
    {
      get
      {
        // The required version child element holds the provider type and the provider's
        // initialization data.
        return (ComponentVersion)this[NamesOfConfigurationAttributesAndElements.VersionElementName];
      }
    }
  }
}
