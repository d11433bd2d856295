using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{

    /// <summary>
    /// Base interface for navigation node
    /// </summary>
    public interface INavigationNode
    {

        /// <summary>
        /// Gets navigation node context
        /// </summary>
        NavigationNodeContext NodeContext { get; }

        /// <summary>
        /// Image for the node
        /// </summary>
        object Image { get; set; }

        /// <summary>
        /// Image for the node in expanded state
        /// </summary>
        object ExpandedImage { get; set; }
    }
}
