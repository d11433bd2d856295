namespace GARVANEX.VersionVerification {
    /// <summary>
    /// Represents the different types of component that live in a subsystem
    /// </summary>
    public enum TypeOfSubsystemComponent
    {
        /// <summary>
        /// Kinds of component that a subsystem may hold.
        /// </summary>
        Server,

        Client,

        Database
    }
}
