/*
 * Declares how callers manage shown smart parts, each identified by a Guid: reading or activating
 * the active one, closing one, and showing a smart part for a work item, optionally in a named
 * workspace. Close overloads add an optional close context and the Guid of the smart part to
 * activate next.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    public interface IWindowsManagerService
    {
        bool IsInaccessibleState();
        bool TryGetActive(out Guid smartPartId);
        bool TryGetActive(out object smartPart);
        bool TryGetSmartPartId(object smartPart, out Guid smartPartId);
        bool Contains(Guid smartPartId);
        bool TryCloseActive();
        bool TryCloseActive(WindowCloseContextBase closeContext);
        bool TryCloseActive(WindowCloseContextBase closeContext, Guid nextActiveSmartPartId);
        bool TryClose(Guid smartPartId);
        bool TryClose(Guid smartPartId, WindowCloseContextBase closeContext);
        bool TryClose(Guid smartPartId, WindowCloseContextBase closeContext, Guid nextActiveSmartPartId);
        bool HasChildren(Guid smartPartId);
        void Activate(Guid smartPartId);
        /// <summary>
        /// Unlike the other overload, this one returns the Guid of the smart part chosen by the
        /// direction.
        /// </summary>
        Guid Activate(NavigationDirection navigateDirection);
        void Show(PresentationContext presentationContext, WorkItem workItem, object smartPart);
        void Show(PresentationContext presentationContext, WorkItem workItem, object smartPart, string workspaceName);
    }
}
