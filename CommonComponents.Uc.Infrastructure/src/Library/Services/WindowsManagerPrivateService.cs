/*
 * Binds one subsystem id to the shared internal windows manager. Each member makes the matching
 * call on the internal manager with the stored id put in front of its own arguments, and returns
 * the result unchanged. Callers through IWindowsManagerService or IWindowsManagerPrivateService
 * never pass the id themselves; it is always the one given at construction.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Library.Services {
    internal class WindowsManagerPrivateService : IWindowsManagerPrivateService, IWindowsManagerService {
        private IWindowsManagerInternalService internalManager;
        /// <summary>
        /// The id is set once in the constructor and is the first argument of every forwarded call.
        /// </summary>
        private Guid virtualSubsytemId;
        
        /// <summary>
        /// SmartClientApplication creates one of these with the unified client's private id and the
        /// root windows manager.
        /// </summary>
        public WindowsManagerPrivateService(Guid virtualSubsytemId, IWindowsManagerInternalService internalManager) {
            this.internalManager = internalManager;
            this.virtualSubsytemId = virtualSubsytemId;
        }

        #region IWindowsManagerPrivateService Members

        public bool IsInaccessibleState() {
            return (this.internalManager.IsInaccessibleState(this.virtualSubsytemId));
        }

        /// <summary>
        /// The two TryGetActive overloads differ only in what they return: the active smart part's
        /// id here, and the smart part object itself in the overload further down.
        /// </summary>
        public bool TryGetActive(out Guid smartPartId) {
            return (this.internalManager.TryGetActive(this.virtualSubsytemId, out smartPartId));
        }

        public bool TryGetSmartPartId(object smartPart, out Guid smartPartId) {
            return (this.internalManager.TryGetSmartPartId(this.virtualSubsytemId, smartPart, out smartPartId));
        }

        public bool Contains(System.Guid id) {
            return (this.internalManager.Contains(this.virtualSubsytemId, id));
        }

        /// <summary>
        /// The three TryCloseActive overloads take nothing, a close context, or a close context
        /// plus the id of the smart part to activate next; each passes on exactly the arguments it
        /// got.
        /// </summary>
        public bool TryCloseActive() {
            return (this.internalManager.TryCloseActive(this.virtualSubsytemId));
        }

        public bool TryCloseActive(CommonComponents.Uc.Infrastructure.Interface.Contexts.WindowCloseContextBase closeContext) {
            return (this.internalManager.TryCloseActive(this.virtualSubsytemId, closeContext));
        }

        public bool TryCloseActive(CommonComponents.Uc.Infrastructure.Interface.Contexts.WindowCloseContextBase closeContext, System.Guid nextActiveSmartPatId) {
            return (this.internalManager.TryCloseActive(this.virtualSubsytemId, closeContext, nextActiveSmartPatId));
        }

        /// <summary>
        /// TryClose follows the same pattern as TryCloseActive, but for the smart part named by id
        /// rather than the active one.
        /// </summary>
        public bool TryClose(System.Guid smartPartId) {
            return (this.internalManager.TryClose(this.virtualSubsytemId, smartPartId));
        }

        public bool TryClose(System.Guid smartPartId, CommonComponents.Uc.Infrastructure.Interface.Contexts.WindowCloseContextBase closeContext) {
            return (this.internalManager.TryClose(this.virtualSubsytemId, smartPartId, closeContext));
        }

        public bool TryClose(System.Guid smartPartId, CommonComponents.Uc.Infrastructure.Interface.Contexts.WindowCloseContextBase closeContext, System.Guid nextActiveSmartPatId) {
            return (this.internalManager.TryClose(this.virtualSubsytemId, smartPartId, closeContext, nextActiveSmartPatId));
        }

        public bool HasChildren(System.Guid smartPartId) {
            return (this.internalManager.HasChildren(this.virtualSubsytemId, smartPartId));
        }

        /// <summary>
        /// Activating by id returns nothing, while the direction overload below returns the id the
        /// internal manager reports.
        /// </summary>
        public void Activate(Guid smartPartId) {
            this.internalManager.Activate(this.virtualSubsytemId, smartPartId);
        }

        public Guid Activate(NavigationDirection navigateDirection) {
            return (this.internalManager.Activate(this.virtualSubsytemId, navigateDirection));
        }

        public void
            Show(CommonComponents.Uc.Infrastructure.Interface.Contexts.PresentationContext presentationContext, 
            Microsoft.Practices.CompositeUI.WorkItem workItem, object smartPart) {
            this.internalManager.Show(this.virtualSubsytemId, presentationContext, workItem, smartPart);
        }

        /// <summary>
        /// Same as the previous Show, but with the target workspace named; both pass the work item
        /// and smart part on untouched.
        /// </summary>
        public void
            Show(CommonComponents.Uc.Infrastructure.Interface.Contexts.PresentationContext presentationContext, 
            Microsoft.Practices.CompositeUI.WorkItem workItem, object smartPart, string workspaceName) {
            this.internalManager.Show(this.virtualSubsytemId, presentationContext, workItem, smartPart, workspaceName);
        }

        public bool TryGetActive(out object smartPart) {
            return (this.internalManager.TryGetActive(this.virtualSubsytemId, out smartPart));
        }
        #endregion
    }
}
