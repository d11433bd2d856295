using System.Diagnostics.CodeAnalysis;



namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo.ConfigurationModel
{
  /// <summary>
  /// Contains names of the elements used within the versioning info configuration in one place to ensure the
  /// consistency on code changes.
  /// </summary>
  [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors",
    Justification="It's OK not to have any side-effects.")]
  internal class NamesOfConfigurationAttributesAndElements
  {  
    /// <summary>
    /// Name of the "name" attribute.
    /// </summary>
    public const string NameOfTheNameAttribute = "name";

    /// <summary>
    /// Name of the "subsystem" element.
    /// </summary>
    public const string NameOfTheSubsystemElement = "subsystem";

    /// <summary>
    /// Name of the "type" attribute.
    /// </summary>
    public const string TypeAttributeName = "type";

    /// <summary>
    /// Name of the "version" element.
    /// </summary>
    public const string VersionElementName = "version";

    /// <summary>
    /// Name of the "components" element.
    /// </summary>
    public const string ComponentsCollectionElementName = "components";

    /// <summary>
    /// Name of the "component" element.
    /// </summary>
    public const string ComponentElementName = "component";



    /// <summary>
    /// Name of the "providerType" attribute.
    /// </summary>
    public const string ProviderTypeAttributeName = "providerType";


    /// <summary>
    /// Name of the "providerInitializationData" attribute.
    /// </summary>
    public const string ProviderInitializationInfoAttributeName = "providerInitializationData";  
    

    /// <summary>
    /// Private ctor to avoid instantiation.
    /// </summary>
    private NamesOfConfigurationAttributesAndElements()
    {
      // Empty.
    }
  }
}
