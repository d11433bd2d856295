namespace GARVANEX.VersionVerification {
    /// <summary>
    /// Represents the different ways in which a version can be requested to be validated when doing
    /// version verification for the components in a subsystem
    /// </summary>
    public enum VersionValidationType
    {
        /// <summary>
        /// A version can be checked against a wildcard expression or against an explicit list of
        /// allowed versions.
        /// </summary>
        WildcardExpression,

        AllowedVersionsList
    }
}
