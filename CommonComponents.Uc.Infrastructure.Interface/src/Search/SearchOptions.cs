namespace CommonComponents.Uc.Infrastructure.Interface.Search
{
    /// <summary>
    /// The options for search
    /// </summary>
    public struct SearchOptions
    {
        /// <summary>
        /// Direction of search
        /// </summary>
        public SearchDirectionOption Direction;
        /// <summary>
        /// Letter-sensitive option
        /// </summary>
        public bool CaseSensitive;
    }
}
