using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{

    /// <summary>
    /// Navigation node provider
    /// </summary>
    public interface ISubsystemNavigationNodesProvider
    {

        /// <summary>
        /// Returns a supported types of sources or null if there is not any.
        /// </summary>
        string[] GetSupportedNavigationNodeSources();

        /// <summary>
        /// Get the root navigation source
        /// </summary>
        /// <param name="connectionContext">User connection context</param>
        /// <param name="source">Source (<see cref="NavigationNodeSources"/></param>
        /// <returns>Root navigation node</returns>
        NavigationNodeContext GetRootNavigationNode(IDataContext connectionContext, string source);

        /// <summary>
        /// Gets list of <see cref="NavigationNodeContext"/> respective for parent navigation node
        /// </summary>
        /// <param name="connectionContext">User connection context</param>
        /// <param name="parentNode">Parent navigation node</param>
        /// <returns></returns>
        IList<NavigationNodeContext> GetNavigationNodes(IDataContext connectionContext, NavigationNodeContext parentNode);

        /// <summary>
        /// Event handler for Double click, Enter, or Space (press) execution event.
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="e">Navigation node event arguments</param>
        void VisualizationEventHandler(object sender, NavigationNodeEventArgs e);

        /// <summary>
        /// Method for navigate to composite ui work item window or modeless window
        /// </summary>
        /// <param name="connectionContext"></param>
        /// <param name="context"></param>
        /// <param name="callContext"></param>
        /// <returns></returns>
        IDataContext NavigateEventHandler(IDataContext connectionContext, NavigationNodeContext context,
                                          IDataContext callContext);
    }
}
