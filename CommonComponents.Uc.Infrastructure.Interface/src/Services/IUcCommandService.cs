using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Commands;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Service for management of command nodes
    /// </summary>
    public interface IUcCommandService
    {
        /// <summary>
        /// Get command node by name
        /// </summary>
        /// <param name="workItem">Work item</param>
        /// <param name="commandName">Command name</param>
        /// <returns>Command node</returns>
        CommandNode GetCommandNode(WorkItem workItem, string commandName);

        /// <summary>
        /// Enable or disable the command
        /// </summary>
        /// <param name="workItem">Work item</param>
        /// <param name="commandName">Command name</param>
        /// <param name="enabled">Enabled state</param>
        void SetCommandEnabled(WorkItem workItem, string commandName, bool enabled);

        /// <summary>
        /// Show or hide the command
        /// </summary>
        /// <param name="workItem">Work item</param>
        /// <param name="commandName">Command name</param>
        /// <param name="visible">Visible state</param>
        void SetCommandVisible(WorkItem workItem, string commandName, bool visible);

        /// <summary>
        /// Register publishers for the command
        /// </summary>
        /// <param name="workItem">Work item</param>
        /// <param name="commandName">Command name</param>
        /// <param name="publishers">Publishers to register</param>
        void RegisterPublishers(WorkItem workItem, string commandName, List<CommandNodeEventPublisherBase> publishers);

        /// <summary>
        /// Register publishers of the type specified for the command
        /// </summary>
        /// <param name="workItem">Work item</param>
        /// <param name="commandName">Command name</param>
        /// <param name="publishers">Type of publishers</param>
        /// <returns>Registered publishers</returns>
        IList<CommandNodeEventPublisherBase> RegisterPublishers(WorkItem workItem, string commandName, CommandNodeHandlerPublisherType publishers);

        /// <summary>
        /// Register publishers of the type specified for the command handler
        /// </summary>
        /// <param name="workItem">Work item</param>
        /// <param name="commandName">Command name</param>
        /// <param name="handlerName">Handler name</param>
        /// <param name="publisher">Type of publisher</param>
        /// <returns>Registered publishers</returns>
        IList<CommandNodeEventPublisherBase> RegisterPublishers(WorkItem workItem, string commandName, string handlerName, CommandNodeHandlerPublisherType publisher);

        /// <summary>
        /// Get publishers registered for the command
        /// </summary>
        /// <param name="workItem">Work item</param>
        /// <param name="commandName">Command name</param>
        /// <returns>Registered publishers</returns>
        IList<CommandNodeEventPublisherBase> GetRegisteredPublishers(WorkItem workItem, string commandName);

        /// <summary>
        /// Unregister publishers of the command
        /// </summary>
        /// <param name="workItem">Work item</param>
        /// <param name="commandName">Command name</param>
        /// <param name="publishers">Publishers to unregister</param>
        void UnregisterPublishers(WorkItem workItem, string commandName, List<CommandNodeEventPublisherBase> publishers);

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="workItem">Work item</param>
        /// <param name="sender">Source</param>
        /// <param name="commandName">Command name</param>
        /// <param name="eventName">Event name</param>
        /// <param name="callContext">Call context</param>
        void ExecuteCommand(WorkItem workItem, object sender, string commandName, string eventName, IDataContext callContext);

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="workItem">Work item</param>
        /// <param name="sender">Source</param>
        /// <param name="args">Command event arguments</param>
        void ExecuteCommand(WorkItem workItem, object sender, CommandNodeEventArgs args);

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="args">Command event arguments</param>
        void ExecuteCommand(object sender, CommandNodeEventArgs args);
    }
}
