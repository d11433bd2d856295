namespace CommonComponents.Uc.Infrastructure.Interface.Search
{
    /// <summary>
    /// Search direction option
    /// </summary>
    public enum SearchDirectionOption
    {
        /// <summary>
        /// Up direction
        /// </summary>
        Up,
        /// <summary>
        /// Down direction
        /// </summary>
        Down
    }
}
