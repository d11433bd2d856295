namespace CommonComponents.Templates
{
    /// <summary>
    /// This is the outcome of validation. ResultMessage holds the details when IsValid is false.
    /// </summary>
    public interface ITemplateValidationResult
    {
        /// <summary>
        /// Gets if validation is succeded.
        /// </summary>
        bool IsValid { get; }
        /// <summary>
        /// Gets results of validation
        /// </summary>
        string ResultMessage { get; }
    }
}
