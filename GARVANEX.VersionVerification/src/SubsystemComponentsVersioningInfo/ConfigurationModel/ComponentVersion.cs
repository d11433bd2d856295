using System;
using System.Configuration;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo.ConfigurationModel
{
  ///<summary>
  /// A simple providerType-initializationInfo package. Used to incapsulate the version provider information in
  /// the subsystem versioning configuration file.
  ///</summary>
  [CLSCompliant(false)]
  public class ComponentVersion : ConfigurationElement
  {
    ///<summary>
    /// Gets a version provider type.
    ///</summary>
    [ConfigurationProperty(
      NamesOfConfigurationAttributesAndElements.ProviderTypeAttributeName, IsRequired = true, IsKey = true
    )]
    public string ProviderType
    {
      get
      {
        return (string)this[NamesOfConfigurationAttributesAndElements.ProviderTypeAttributeName];
      }
    }

    ///<summary>
    /// Gets the initialization information for a provider.
    ///</summary>
    [ConfigurationProperty(
      NamesOfConfigurationAttributesAndElements.ProviderInitializationInfoAttributeName, 
      IsRequired = false, IsKey = false, DefaultValue = ""
    )]
    public string InitializeProviderWith
    {
      get
      {
        return (string)this[NamesOfConfigurationAttributesAndElements.ProviderInitializationInfoAttributeName];
      }
    }
  }
}
