using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel
{
  ///<summary>
  /// A collection of versioning requirements on components of any type. They are infered from the element name.
  ///</summary>
  [CLSCompliant(false)]
  [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "ushort: no needed.")]
  [ConfigurationCollection(typeof(RequirementsAwareComponent), CollectionType = ConfigurationElementCollectionType.BasicMap, 
    AddItemName = "component")]
  public class RequirementsAwareComponentCollection : ConfigurationElementCollection
  {
    /// <summary>
    /// The type of the collection exposed to the outer world. No default values of custom ones - BasicMap.
    /// </summary>
    public override ConfigurationElementCollectionType CollectionType
    {
      get
      {
        // BasicMap lets component elements appear directly, without add, remove or clear tags.
        return ConfigurationElementCollectionType.BasicMap;
      }
    }

    /// <summary>
    /// Creates a new element for the purposes of the collection. In our case a RequirementsAwareComponent class instance.
    /// </summary>
    protected override ConfigurationElement CreateNewElement()
    {
      return new RequirementsAwareComponent();
    }

    /// <summary>
    /// A function to retrieve the name/identifier of the component.
    /// </summary>
    protected override Object GetElementKey(ConfigurationElement element)
    {
      // The component type is the key, so two requirements for the same type in one collection are
      // a configuration error.
      return ((RequirementsAwareComponent)element).ComponentType;
    }

    /// <summary>
    /// Name of the component element in the config file.
    /// </summary>
    protected override string ElementName
    {
      get
      {
        // This must match AddItemName in the ConfigurationCollection attribute.
        return "component";
      }
    }
  }
}
