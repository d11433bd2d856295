namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Predefined group membership resolver names.
    /// </summary>
    public static class PredefinedGroupMembershipResolverNames
    {
        /// <summary>
        /// The domain group membership resolver.
        /// </summary>
        public static string DomainGroupMembershipResolver = "DomainGroupMembershipResolver";
    }
}
