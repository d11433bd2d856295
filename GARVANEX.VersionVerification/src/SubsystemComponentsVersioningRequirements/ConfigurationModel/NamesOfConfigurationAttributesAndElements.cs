/*
 * Holds the XML element and attribute names that the configuration classes pass to
 * ConfigurationProperty and ConfigurationCollection attributes, which need compile-time constants;
 * changing a value changes the file format those classes read.
 */
namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel
{
    internal class NamesOfConfigurationAttributesAndElements
    {
        /// <summary>
        /// The private constructor stops instantiation; the constants are read through the type
        /// name.
        /// </summary>
        private NamesOfConfigurationAttributesAndElements() { }

        public const string NameOfTheNameAttribute = "name";
        public const string NameOfTheSubsystemElement = "subsystem";
        public const string TypeAttributeName = "type";
        public const string ValidationTypeAttributeName = "validationType";
        public const string ValidateAgainstAttributeName = "validateAgainst";
        public const string ComponentsCollectionElementName = "components";
        public const string ComponentElementName = "component";
        public const string VersionRequirementElementName = "versionRequirement";
        public const string RequirementsForOtherSubsystemsElementName = "requirementsForOtherSubsystems";
    }
}
