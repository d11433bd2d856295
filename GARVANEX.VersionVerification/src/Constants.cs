/*
 * Holds compile-time string constants: one key name and two configuration section names.
 */
namespace GARVANEX.VersionVerification
{
    /// <summary>
    /// Helper class for the assembly
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// Being const, these values are copied into each use when compiled, so changing one needs
        /// a rebuild.
        /// </summary>
        public const string NameOfVersioningProfileKeyForConfigurationFile = "NameOfVersioningProfileForHost";

        public const string VersioningInfoConfigurationSectionName = "subsystemComponentsVersioningInfo";

        public const string VersioningRequirementsConfigurationSectionName = "subsystemComponentsVersioningRequirements";
    }
}
