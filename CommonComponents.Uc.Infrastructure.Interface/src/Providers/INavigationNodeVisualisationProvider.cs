using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{

    /// <summary>
    /// Provide visualisation of navigation nodes
    /// </summary>
    public interface INavigationNodeVisualisationProvider
    {
        /// <summary>
        /// Name of the provider
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Method DrawNode
        /// </summary>
        /// <param name="subsystem">Owner subsystem</param>
        /// <param name="connectionContext">Unused</param>
        /// <param name="visualNode">Target view node</param>
        void DrawNode(ISubsystemInstanceProvider subsystem, IDataContext connectionContext, INavigationNode visualNode);
    }
}
