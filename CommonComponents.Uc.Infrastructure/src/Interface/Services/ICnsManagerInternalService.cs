using System;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Commands;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Provides internal (CAB) command management functionality, that cannot be exposed publically
    /// </summary>
    [LocalOnly]
    public interface ICnsManagerInternalService
    {
        /// <summary>
        /// The CommandNodeSet must have been constructed with the callee's subsytemID, otherwise this call will inexplicably fail
        /// </summary>
        void AddSet(Guid privateSubsystemId, CommandNodeSet commandsSet);
        /// <summary>
        /// Removing by name and removing by instance are separate overloads; both take the private
        /// subsystem id, so a set is reachable only through the id it was added with.
        /// </summary>
        void RemoveSet(Guid privateSubsystemId, string setName);
        void RemoveSet(Guid privateSubsystemId, CommandNodeSet commandsSet);
        bool ContainsSet(Guid privateSubsystemId, CommandNodeSet commandsSet);
        /// <summary>
        /// Enable, disable, show and hide all address a set by its name inside the given subsystem,
        /// so set names should be unique per subsystem.
        /// </summary>
        void EnableSet(Guid privateSubsystemId, string setName);
        void DisableSet(Guid privateSubsystemId, string setName);
        void ShowSet(Guid privateSubsystemId, string setName);
        void HideSet(Guid privateSubsystemId, string setName);
    }
}
