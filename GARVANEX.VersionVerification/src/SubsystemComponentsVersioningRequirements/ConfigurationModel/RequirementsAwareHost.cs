/*
 * Defines configuration elements for version requirements: a component element keyed by its type
 * attribute that holds a required nested versionRequirement element, and a collection of subsystem
 * elements keyed by their Name.
 */
using System.Configuration;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel
{
    public class RequirementsAwareComponent : ConfigurationElement
    {
        [ConfigurationProperty("type", IsRequired = true, IsKey = true)]
        public TypeOfSubsystemComponent ComponentType
        {
            get
            {
                return (TypeOfSubsystemComponent)this["type"];
            }
        }

        [ConfigurationProperty("versionRequirement", IsRequired = true, IsKey = false)]
        public ComponentVersioningRequirement VersionRequirement
        {
            get
            {
                // The nested element is read as a ComponentVersioningRequirement, so its
                // validationType and validateAgainst attributes come from that child element.
                return (ComponentVersioningRequirement)this["versionRequirement"];
            }
        }
    }

    [ConfigurationCollection(typeof(AllRequirementsAwareSubsystem),
       CollectionType = ConfigurationElementCollectionType.BasicMap,
       AddItemName = "subsystem"
   )]
    public class AllRequirementsAwareSubsystemCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// With BasicMap, subsystem elements are listed directly under their element name, with no
        /// add, remove or clear directives; this matches the CollectionType given in the attribute.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            // The configuration system calls this for each subsystem element it reads and then
            // fills the new instance from that element.
            return new AllRequirementsAwareSubsystem();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // The cast relies on every element having been created by CreateNewElement.
            return ((AllRequirementsAwareSubsystem)element).Name;
        }

        protected override string ElementName
        {
            // Must match AddItemName in the attribute so that subsystem elements are recognized as
            // items of this collection.
            get { return "subsystem"; }
        }
    }
}
