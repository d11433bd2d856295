using CommonComponents.Uc.Infrastructure.Interface.Services;
using VisualizationElementBase = CommonComponents.Uc.Infrastructure.Interface.Contexts.VisualizationElementBase;

namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{

    /// <summary>
    /// Type of element publisher
    /// </summary>
    public enum CommandNodeHandlerPublisherType
    {
        /// <summary>
        /// Command
        /// </summary>
        CabCommand,
        // Other names the callers use; an alias has the value of the member it names.
        Any = CabCommand,
        Local = CabCommand,
        Publisher = CabCommand,
        User = CabCommand
    }

    /// <summary>
    /// Interface for controlling visualization element context
    /// </summary>
    public interface IVisualizationElementController
    {
        /// <summary>
        /// Name of the element
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Method OnChangeCommandSetVisible
        /// </summary>
        /// <param name="value"></param>
        void OnChangeCommandSetVisible(bool value);
        /// <summary>
        /// Method OnChangeCommandSetEnabled
        /// </summary>
        /// <param name="value"></param>
        void OnChangeCommandSetEnabled(bool value);
        /// <summary>
        /// Method Refresh
        /// </summary>
        void Refresh();
        /// <summary>
        /// Method Destroy
        /// </summary>
        void Destroy();
    }


    /// <summary>
    /// Provider interface for visualizndtion elements
    /// </summary>
    public interface IVisualizationElementProvider
    {
        /// <summary>
        /// Identifier of the provider
        /// </summary>
        System.Guid ProviderId { get; }
        /// <summary>
        /// Check the type of element that provider supports.
        /// </summary>
        bool CheckSupportProviderName(string providerName);
        /// <summary>
        /// Create specific controller for the element.
        /// </summary>
        /// <param name="callerConstructor"></param>
        /// <param name="commandNodeVisualization"></param>
        /// <returns></returns>
        IVisualizationElementController CreateVisualization(ICommandCallerConstructor callerConstructor, VisualizationElementBase commandNodeVisualization);
    }
}
