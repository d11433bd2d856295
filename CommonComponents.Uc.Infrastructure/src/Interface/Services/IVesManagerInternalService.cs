/*
 * Declares the visualization controller set operations that are not exposed publicly. Each set
 * operation takes the caller's private subsystem id. A set is addressed either by the collection
 * object or by its name.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface for publically hidden VES Manager functionality
    /// </summary>
    [LocalOnly]
    public interface IVesManagerInternalService
    {
        void AddSet(Guid privateSubsystemId, VisualizationControllerCollection commandsSet);
        void RemoveSet(Guid privateSubsystemId, string setName);
        void RemoveSet(Guid privateSubsystemId, VisualizationControllerCollection commandsSet);
        bool ContainsSet(Guid privateSubsystemId, VisualizationControllerCollection commandsSet);
        void EnableSet(Guid privateSubsystemId, string setName);
        void DisableSet(Guid privateSubsystemId, string setName);
        void ShowSet(Guid privateSubsystemId, string setName);
        void HideSet(Guid privateSubsystemId, string setName);
        void RefreshSet(Guid privateSubsystemId, string setName);

        /// <summary>
        /// Unlike the set operations, this takes no subsystem id. It works from an element
        /// collection and a command caller constructor to the given controller collection.
        /// </summary>
        void UpdateControllerCollection(VisualizationElementCollection elements, ICommandCallerConstructor callerConstructor, VisualizationControllerCollection controllers); 
    }
}
