namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Enumeration for actions that could be applied to a collection of items
    /// </summary>
    public enum CollectionItemAction
    {
        /// <summary>
        /// Add item to collection
        /// </summary>
        add,
        /// <summary>
        /// Remove item from collection
        /// </summary>
        delete
    };
}
