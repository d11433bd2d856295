using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{

    /// <summary>
    /// Provider favorite tree of subsystem
    /// </summary>
    public interface ISubsystemFavoriteTreeProvider
    {

        /// <summary>
        /// Add navigation node to favorite
        /// </summary>
        /// <param name="nodeContext">Navigation node</param>
        void Add(NavigationNodeContext nodeContext);

        /// <summary>
        /// Remove node from favorites
        /// </summary>
        /// <param name="nodeContext">Navigation node</param>
        void Remove(NavigationNodeContext nodeContext);

        /// <summary>
        /// Update favorites for a navigation node
        /// </summary>
        /// <param name="nodeContext">Navigation node</param>
        void Update(NavigationNodeContext nodeContext);

        /// <summary>
        /// Add note for navigation node favorite
        /// </summary>
        /// <param name="favoriteContext">Favorites node</param>
        /// <param name="note">Note</param>
        void SetNote(NavigationNodeFavoriteInfoContext favoriteContext, string note);
    }
}
