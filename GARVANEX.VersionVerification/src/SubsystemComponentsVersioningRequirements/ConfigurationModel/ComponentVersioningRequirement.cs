/*
 * Maps a configuration element with two required attributes: validationType, which is the key and
 * is read as VersionValidationType, and validateAgainst, which is read as a string. Both
 * properties are read-only views over the base indexer.
 */
using System.Configuration;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel
{
    public class ComponentVersioningRequirement : ConfigurationElement
    {
        [ConfigurationProperty("validationType", IsRequired = true, IsKey = true)]
        public VersionValidationType ValidationType
        {
            get
            {
                return (VersionValidationType)this["validationType"];
            }
        }

        [ConfigurationProperty("validateAgainst", IsRequired = true, IsKey = false)]
        public string ValidateAgainst
        {
            get
            {
                return (string)this["validateAgainst"];
            }
        }
    }
}
