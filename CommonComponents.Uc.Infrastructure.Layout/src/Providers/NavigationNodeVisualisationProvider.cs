/*
 * Picks images for navigation tree nodes from a resource manager that the resource managers
 * service finds by name. If the node gives no image key, an expandable node gets closed and open
 * folder images and any other node gets a document image. Otherwise the image named by the key is
 * used. If no resource manager is found, the node is left as it is.
 */
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using System.Resources;
using CommonComponents.Shared;
namespace CommonComponents.Uc.Infrastructure.Layout.Providers
{
    public class NavigationNodeVisualisationProvider : INavigationNodeVisualisationProvider
    {
        IUcResourceManagersService manager;
        object locker = new object();

        public NavigationNodeVisualisationProvider(IUcResourceManagersService manager)
        {
            this.manager = manager;
        }

        #region INavigationNodeVisualisationProvider Members

        public string Name
        {
            get { return string.Empty; }
        }

        public void DrawNode(ISubsystemInstanceProvider subsystem,IDataContext connectionContext, INavigationNode visualNode)
        {
            ResourceManager rm;
            // When the node context names no resource manager, a fixed default name is looked up
            // instead.
            if (manager.TryGet(visualNode.NodeContext.ResourceManagerName ?? "RecourceManager: CommonComponents.Uc.Infrastructure.Resources", out rm))
            {
                if (string.IsNullOrEmpty(visualNode.NodeContext.ImageKey))
                {
                    // The two CanExpand checks are opposites, so exactly one branch runs. The
                    // early return in the second branch gives the same result as falling through.
                    if (visualNode.NodeContext.CanExpand)
                    {
                        visualNode.Image = rm.GetObject("Folder16");
                        visualNode.ExpandedImage = rm.GetObject("FolderOpen16");
                    }
                    if (!visualNode.NodeContext.CanExpand)
                    {
                        visualNode.Image = rm.GetObject("DocumentSmall16");
                        return;
                    }
                }
                else
                {
                    // With an explicit key only Image is set, and ExpandedImage is left unchanged
                    // even for nodes that can expand. ResourceManager.GetObject returns null for a
                    // key it does not have.
                    visualNode.Image = rm.GetObject(visualNode.NodeContext.ImageKey);
                }
            }
        }
        #endregion
    }
}
