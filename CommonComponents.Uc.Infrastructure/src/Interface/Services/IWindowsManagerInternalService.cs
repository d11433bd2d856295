/*
 * Declares internal window operations keyed by an internal subsystem id. A window is identified
 * either by its smart part object or by a Guid smart part id. Lookups and closes follow the Try
 * pattern and report failure with a false result.
 */
using System;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Interface.Services {
    /// <summary>
    /// Internal window management functionality that is not exposed publically
    /// </summary>
    internal interface IWindowsManagerInternalService {
        bool IsInaccessibleState(Guid internalSubsystemId);
        bool TryGetActive(Guid internalSubsystemId, out Guid smartPartId);
        bool TryGetActive(Guid internalSubsystemId, out object smartPart);
        bool TryGetSmartPartId(Guid internalSubsystemId, object smartPart, out Guid smartPartId);
        bool Contains(Guid internalSubsystemId, Guid smartPartid);
        bool TryCloseActive(Guid internalSubsystemId);
        bool TryCloseActive(Guid internalSubsystemId, WindowCloseContextBase closeContext);
        /// <summary>
        /// The overloads build up in order: first an optional close context, then the id of the
        /// smart part to activate after the close.
        /// </summary>
        bool TryCloseActive(Guid internalSubsystemId, WindowCloseContextBase closeContext, Guid nextActiveSmartPatId);
        bool TryClose(Guid internalSubsystemId, Guid smartPartId);
        bool TryClose(Guid internalSubsystemId, Guid smartPartId, WindowCloseContextBase closeContext);
        /// <summary>
        /// These mirror the TryCloseActive overloads but close the smart part with the given id
        /// instead of the active one.
        /// </summary>
        bool TryClose(Guid internalSubsystemId, Guid smartPartId, WindowCloseContextBase closeContext, Guid nextActiveSmartPartId);
        bool HasChildren(Guid internalSubsystemId, Guid smartPartId);
        void Activate(Guid internalSubsystemId, Guid smartPartId);
        /// <summary>
        /// Picks the target by navigation direction rather than by id and returns a Guid.
        /// </summary>
        Guid Activate(Guid internalSubsystemId, NavigationDirection navigateDirection);
        void Show(Guid internalSubsystemId, PresentationContext presentationContext, WorkItem workItem, object smartPart);
        /// <summary>
        /// Same as the overload above, plus the name of the workspace to show the smart part in.
        /// </summary>
        void Show(Guid internalSubsystemId, PresentationContext presentationContext, WorkItem workItem, object smartPart, string workspaceName);
    }
}
