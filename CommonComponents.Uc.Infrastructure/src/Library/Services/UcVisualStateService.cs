/*
 * Lets a subsystem request a refresh of its visual environment for a context without waiting. Each
 * call queues the internal service's Refresh, bound to this subsystem's private id, on the thread
 * pool and returns at once.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.ObjectBuilder;
using System.Threading;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
	internal class UcVisualStateService : IUcVisualStateService
	{
		private Guid subsystemPrivateId;
		private IUcVisualStateInternalService visualStateService;

		[InjectionConstructor]
		public UcVisualStateService(Guid subsystemPrivateId, IUcVisualStateInternalService visualStateService)
		{
			this.subsystemPrivateId = subsystemPrivateId;
			this.visualStateService = visualStateService;
		}

		#region IUcVisualStateService Members

		public void DoRefreshVisualEnvironment(Guid contextId)
		{
			// Refresh runs later on a pool thread, so the caller never sees an exception it
			// raises, and several queued refreshes carry no ordering guarantee.
			ThreadPool.QueueUserWorkItem(delegate
			{
				visualStateService.Refresh(subsystemPrivateId, contextId);
			});
		}

		#endregion
	}
}
