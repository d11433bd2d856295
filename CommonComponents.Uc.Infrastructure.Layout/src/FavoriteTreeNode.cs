using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    /// <summary>
    /// Root node of the favourites tree: a navigation node whose note, when it has one, is shown
    /// after its name.
    /// </summary>
    internal class FavoriteTreeNode : NavigationTreeNode
    {
        public FavoriteTreeNode(NavigationNodeContext nodeContext, ISubsystemInstanceProvider instanceProvider)
            : base(nodeContext, instanceProvider)
        {
            NavigationNodeFavoriteInfoContext favoriteInfo = nodeContext.FavoriteInfo;
            if (favoriteInfo != null && !string.IsNullOrEmpty(favoriteInfo.UserNotes))
                Text = string.Format("{0} ({1})", nodeContext.UfName, favoriteInfo.UserNotes);
        }
    }
}
