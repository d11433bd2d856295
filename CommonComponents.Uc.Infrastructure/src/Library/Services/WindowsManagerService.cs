/*
 * Gives one subsystem its own view of the window manager. It stores the subsystem's private id and
 * passes it as the first argument of every call to IWindowsManagerInternalService, forwarding all
 * other arguments and results unchanged. All behaviour therefore lives in the internal manager;
 * this class adds no state beyond the id and performs no checks.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
	public class WindowsManagerService : IWindowsManagerService
	{
		private Guid subsystemPrivateId;
		private IWindowsManagerInternalService internalManager;

		/// <summary>
		/// The internal constructor means only code in this assembly can create an instance and
		/// bind a subsystem id to it.
		/// </summary>
		internal WindowsManagerService(Guid subsystemPrivateId, IWindowsManagerInternalService internalManager)
		{
			this.subsystemPrivateId = subsystemPrivateId;
			this.internalManager = internalManager;
		}

		#region IWindowsManagerService Members

		public bool IsInaccessibleState()
		{
			return internalManager.IsInaccessibleState(subsystemPrivateId);
		}

		/// <summary>
		/// The two TryGetActive overloads differ only by out type: this one yields the active smart
		/// part's Guid, and the one at the bottom yields the smart part object.
		/// </summary>
		public bool TryGetActive(out Guid smartPartId)
		{
			return internalManager.TryGetActive(subsystemPrivateId, out smartPartId);
		}

		public bool TryGetSmartPartId(object smartPart, out Guid smartPartId)
		{
			return internalManager.TryGetSmartPartId(subsystemPrivateId, smartPart, out smartPartId);
		}

		public bool Contains(Guid id)
		{
			return internalManager.Contains(subsystemPrivateId, id);
		}

		public bool TryCloseActive()
		{
			return internalManager.TryCloseActive(subsystemPrivateId);
		}

		public bool TryCloseActive(WindowCloseContextBase closeContext)
		{
			return internalManager.TryCloseActive(subsystemPrivateId, closeContext);
		}

		/// <summary>
		/// The close overloads add, one at a time, a close context and the id of the smart part to
		/// activate next; the internal manager decides what each extra argument does.
		/// </summary>
		public bool TryCloseActive(WindowCloseContextBase closeContext, Guid nextActiveSmartPatId)
		{
			return internalManager.TryCloseActive(subsystemPrivateId, closeContext, nextActiveSmartPatId);
		}

		public bool TryClose(Guid smartPartId)
		{
			return internalManager.TryClose(subsystemPrivateId, smartPartId);
		}

		public bool TryClose(Guid smartPartId, WindowCloseContextBase closeContext)
		{
			return internalManager.TryClose(subsystemPrivateId, smartPartId, closeContext);
		}

		public bool TryClose(Guid smartPartId, WindowCloseContextBase closeContext, Guid nextActiveSmartPatId)
		{
			return internalManager.TryClose(subsystemPrivateId, smartPartId, closeContext, nextActiveSmartPatId);
		}

		public bool HasChildren(Guid smartPartId)
		{
			return internalManager.HasChildren(subsystemPrivateId, smartPartId);
		}

		public void Activate(Guid smartPartId)
		{
			internalManager.Activate(subsystemPrivateId, smartPartId);
		}

		/// <summary>
		/// Unlike Activate(Guid), this returns a Guid, passing back whatever the internal manager
		/// gives for the chosen direction.
		/// </summary>
		public Guid Activate(NavigationDirection navigateDirection)
		{
			return internalManager.Activate(subsystemPrivateId, navigateDirection);
		}

		/// <summary>
		/// The overload below also passes a workspace name; this one sends none.
		/// </summary>
		public void Show(PresentationContext presentationContext, Microsoft.Practices.CompositeUI.WorkItem workItem, object smartPart)
		{
			internalManager.Show(subsystemPrivateId, presentationContext, workItem, smartPart);
		}

		public void Show(PresentationContext presentationContext, Microsoft.Practices.CompositeUI.WorkItem workItem, object smartPart, string workspaceName)
		{
			internalManager.Show(subsystemPrivateId, presentationContext, workItem, smartPart, workspaceName);
		}

		public bool TryGetActive(out object smartPart)
		{
			return internalManager.TryGetActive(subsystemPrivateId, out smartPart);
		}

		#endregion
	}
}
