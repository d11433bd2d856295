using Microsoft.Practices.CompositeUI;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using ActionDelegate = CommonComponents.Uc.Infrastructure.Interface.Services.ActionDelegate;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Contains methods to access subsystems and reach their navigation nodes for managed by separate subsystems.
    /// You also can use it if you want to verify whether certain subsystem exists and has published navigation node.
    /// </summary>
    public interface IUcSubsystemIntegrationService
    {
        /// <summary>
        /// Check if integration subsystem exists among registered subsystems.
        /// </summary>
        /// <param name="subsystemIntegrationName">Subsystem integration name.</param>
        /// <returns>True if subsystem exists and published node with such name, otherwise false.</returns>
        bool HasSubsystem(string subsystemIntegrationName);

        /// <summary>
        /// Check if integration subsystem has published navigation node.
        /// </summary>
        /// <param name="subsystemIntegrationName">Subsystem integration name.</param>
        /// <param name="nodePublicName">Navigation node public name.</param>
        /// <returns>True if subsystem exists and published node with such name, otherwise false.</returns>
        bool HasPublishedNavigationNode(string subsystemIntegrationName, string nodePublicName);

        /// <summary>
        /// Retrieve navigation node published by integration subsystem.
        /// If subsystem has published more then one nodes with the same name the first one will be returned.
        /// </summary>
        /// <param name="subsystemIntegrationName">Integration subsystem name.</param>
        /// <param name="nodePublicName">Name of the navigation node to retrieve.</param>
        /// <param name="node">Retrieved navigation node or null if node could not be retrieved.</param>
        /// <returns>True is navigation node retrieved otherwise false.</returns>
        bool TryGetPublishedNavigationNode(string subsystemIntegrationName, string nodePublicName, out NavigationNodePublishInfo node);

        /// <summary>
        /// Try executing navigation node published by integration subsystem.
        /// </summary>
        /// <param name="executionPack">Execution pack.</param>
        /// <returns>True if navigation node exists and executed otherwise false.</returns>
        bool TryExecuteNavigationNode(NavigationNodeExecutingPack executionPack);
    }
}
