using System;
using CommonComponents.Shared;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// System service for internal use. Don't use it unless you work as a part of the Unified Client application developers team.
    /// 
    /// Contains methods to access subsystems and reach their navigation nodes for managed by separate subsystems.
    /// You also can use it if you want to verify whether certain subsystem exists and has published navigation node.
    /// </summary>
    [LocalOnly]
    public interface IUcSubsystemIntegrationInternalService
    {
        /// <summary>
        /// Check if integration subsystem exists among registered subsystems.
        /// </summary>
        /// <param name="privateSubsystemId">Identifier of the subsystem which requests the information.</param>
        /// <param name="subsystemIntegrationName">Subsystem integration name.</param>
        /// <returns>True if subsystem exists and published node with such name, otherwise false.</returns>
        bool HasSubsystem(Guid privateSubsystemId, string subsystemIntegrationName);

        /// <summary>
        /// Check if integration subsystem has published navigation node.
        /// </summary>
        /// <param name="privateSubsystemId">Identifier of the subsystem which requests the information.</param>
        /// <param name="subsystemIntegrationName">Subsystem integration name.</param>
        /// <param name="nodePublicName">Navigation node public name.</param>
        /// <returns>True if subsystem exists and published node with such name, otherwise false.</returns>
        bool HasPublishedNavigationNode(Guid privateSubsystemId, string subsystemIntegrationName, string nodePublicName);

        /// <summary>
        /// Retrieve navigation node published by integration subsystem.
        /// If subsystem has published more then one nodes with the same name the first one will be returned.
        /// </summary>
        /// <param name="privateSubsystemId">Identifier of the subsystem which requests the information.</param>
        /// <param name="subsystemIntegrationName">Integration subsystem name.</param>
        /// <param name="nodePublicName">Name of the navigation node to retrieve.</param>
        /// <param name="node">Retrieved navigation node or null if node could not be retrieved.</param>
        /// <returns>True is navigation node retrieved otherwise false.</returns>
        bool TryGetPublishedNavigationNode(Guid privateSubsystemId, string subsystemIntegrationName, string nodePublicName, out NavigationNodePublishInfo node);

        /// <summary>
        /// Copy information from one business context to another.
        /// <see cref="CopyContextParameterInfo"/> for more details about parameters. 
        /// </summary>
        /// <param name="parameterInfos">Collection of information about copy operations.</param>
        /// <param name="source">Source business context.</param>
        /// <param name="target">Target business context.</param>
        void CopyContext(PublicNodeParameterInfoCollection parameterInfos, IDataContext source, IDataContext target);

        /// <summary>
        /// Try executing navigation node published by integration subsystem.
        /// </summary>
        /// <param name="privateSubsystemId">Identifier of the subsystem which requests the information.</param>
        /// <param name="executionPack">Execution pack.</param>
        /// <returns>True if navigation node exists and executed otherwise false.</returns>
        bool TryExecuteNavigationNode(Guid privateSubsystemId, NavigationNodeExecutingPack executionPack);
    }
}
