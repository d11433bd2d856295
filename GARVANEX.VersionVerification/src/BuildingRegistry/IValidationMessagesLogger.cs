namespace GARVANEX.VersionVerification.BuildingRegistry
{
    /// <summary>
    /// Interface that defines objets that can "log" validation messages oinside the registry. Given
    /// that registry is an [XmlSerializable] object, logging implementations shouldn't add objects
    /// that aren't [XmlSerilizable] also
    /// </summary>
    public interface IValidationMessagesLogger
    {
        /// <summary>
        /// Logs a new message where the "logging" info. can be contatined
        /// </summary>
        /// <param name="messageToBeLogged">Message to add to "logging info." everything must
        /// be serializable</param>
        void LogMessage(ValidationMessage messageToBeLogged);
    }
}
