namespace GARVANEX.VersionVerification.BuildingRegistry
{
    /// <summary>
    /// The different kind of messages that can occur during version validation and that are registered
    /// inside the version validation registry object
    /// </summary>
    public enum ValidationMessageKind
    {
        /// <summary>
        /// Indica que el mensaje guardado es informativo
        /// </summary>
        Information,

        /// <summary>
        /// Indica que el mensaje guardado es de alerta
        /// </summary>
        Warning,

        /// <summary>
        /// Indica que el mensaje guardado es de error
        /// </summary>
        Error
    }
}
