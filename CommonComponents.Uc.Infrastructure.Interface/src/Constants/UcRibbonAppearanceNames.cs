namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    /// <summary>
    /// List of the RibbonAppearance sources that are supported by the UnifiedClient.
    /// </summary>
    public class UcRibbonAppearanceNames
    {
        /// <summary>
        /// Every public name is built by appending to this prefix at compile time, for example
        /// "UcRibbonAppearance: CommonComponents.UnifiedClient.SelectedItemAppearance".
        /// </summary>
        private const string fixedPart = "UcRibbonAppearance: CommonComponents.UnifiedClient.";

        /// <summary>
        /// Represents the presenter based appearance provisioning for items.
        /// </summary>
        public const string SelectedItemAppearance = fixedPart + "SelectedItemAppearance";
    }
}
