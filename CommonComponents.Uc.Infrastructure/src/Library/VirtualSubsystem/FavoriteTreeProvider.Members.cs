using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Library.VirtualSubsystem
{
    /// <summary>
    /// The virtual subsystem publishes no navigation nodes (see <see cref="NavigationNodesProvider"/>), so it keeps
    /// no favourites: adding, removing, updating and notes leave the node as it is.
    /// </summary>
    internal partial class FavoriteTreeProvider
    {
        public void Add(NavigationNodeContext nodeContext)
        {
        }

        public void Remove(NavigationNodeContext nodeContext)
        {
        }

        public void Update(NavigationNodeContext nodeContext)
        {
        }

        public void SetNote(NavigationNodeFavoriteInfoContext favoriteContext, string note)
        {
        }
    }
}
