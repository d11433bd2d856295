using System.Configuration;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo.ConfigurationModel
{
    /// <summary>
    /// Represents a collection of components elements defined within <see cref="VersioningAwareSubsystem" />.
    /// </summary>
    [ConfigurationCollection(
        typeof(VersioningAwareComponent),
        CollectionType = ConfigurationElementCollectionType.BasicMap, 
        AddItemName = NamesOfConfigurationAttributesAndElements.ComponentElementName)]
    public class VersioningAwareComponentCollection: ConfigurationElementCollection
    {
        /// <summary>
        /// Gets a value indicating the type of the <see cref="T:System.Configuration.ConfigurationElementCollection" />.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        /// <summary>
        /// When overridden in a derived class, creates a new <see cref="T:System.Configuration.ConfigurationElement" />.
        /// </summary>
        /// <returns>
        /// A new <see cref="T:System.Configuration.ConfigurationElement" />.
        /// </returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new VersioningAwareComponent();
        }

        /// <summary>
        /// Gets the element key for a specified <see cref="T:System.Configuration.ConfigurationElement" />.
        /// </summary>
        /// <param name="element">The <see cref="T:System.Configuration.ConfigurationElement" /> to return the key for.</param>
        /// <returns>
        /// An <see cref="T:System.Object" /> that acts as the key for the specified <see cref="T:System.Configuration.ConfigurationElement" />.
        /// </returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Components are keyed by component type, so a subsystem can declare each component
            // type only once.
            return ((VersioningAwareComponent)element).ComponentType;
        }

        /// <summary>
        /// Gets the name used to identify this collection of elements in the configuration file when overridden in a derived class.
        /// </summary>
        /// <returns>
        /// The name of the collection; otherwise, an empty string. The default is an empty string.
        /// </returns>
        protected override string ElementName
        {
            // This must equal AddItemName in the attribute above, or component elements will not
            // be recognised.
            get { return NamesOfConfigurationAttributesAndElements.ComponentElementName; }
        }
    }
}
