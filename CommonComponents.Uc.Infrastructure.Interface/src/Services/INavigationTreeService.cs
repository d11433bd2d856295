using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface of the unified client service which manages navigation trees
    /// </summary>
    public interface INavigationTreeService
    {
        /// <summary>
        /// Select Favorite tree and make visible for user. 
        /// </summary>
        void ShowFavoritesTree();

        /// <summary>
        /// Select Favorite tree and make visible for user, select specific node.
        /// </summary>
        /// <param name="node">Node to select.</param>
        void ShowFavoritesTree(NavigationNodeContext node);

        /// <summary>
        /// Select Task tree and make visible for user. 
        /// </summary>
        void ShowTasksTree();

        /// <summary>
        /// Select Task tree and make visible for user, select specific node.
        /// </summary>
        /// <param name="node">Node to select.</param>
        void ShowTasksTree(NavigationNodeContext node);

        /// <summary>
        /// Select Help tree and make visible for user. 
        /// </summary>
        void ShowHelpTree();

        /// <summary>
        /// Select Help tree and make visible for user, select specific node.
        /// </summary>
        /// <param name="node">Node to select.</param>
        void ShowHelpTree(NavigationNodeContext node);

        /// <summary>
        /// Refresh tree and collapse all trees.
        /// </summary>
        /// <param name="fromParnet">Parent node to which refresh should from.</param>
        void RefreshTree(NavigationNodeContext fromParnet);
    }
}
