using System.Configuration;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel
{
    /// <summary>
    /// Represents a collection of requirements for other subsystems 
    /// defined within <see cref="AllRequirementsAwareSubsystem" />.
    /// </summary>
    [ConfigurationCollection(
        typeof(RequirementsToSelfAwareSubsystem),
        CollectionType = ConfigurationElementCollectionType.BasicMap,
        AddItemName = NamesOfConfigurationAttributesAndElements.NameOfTheSubsystemElement)]
    public class RequirementsToSelfAwareSubsystemCollection : ConfigurationElementCollection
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
            // The collection calls this for each subsystem element it reads.
            return new RequirementsToSelfAwareSubsystem();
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
            // Entries are keyed by subsystem name, so two entries with the same name collide in
            // this collection.
            return ((RequirementsToSelfAwareSubsystem)element).Name;
        }

        /// <summary>
        /// Gets the name used to identify this collection of elements in the configuration file when overridden in a derived class.
        /// </summary>
        /// <returns>
        /// The name of the collection; otherwise, an empty string. The default is an empty string.
        /// </returns>
        protected override string ElementName
        {
            // This must equal AddItemName in the attribute above, or subsystem elements will not
            // be recognised.
            get { return NamesOfConfigurationAttributesAndElements.NameOfTheSubsystemElement; }
        }
    }
}
