/*
 * Exposes subsystem integration queries to one subsystem by forwarding each call to a shared
 * internal service together with that subsystem's private id. The id is fixed at construction, so
 * callers never pass it and cannot ask on behalf of another subsystem through this object. All
 * members are explicit interface implementations, reachable only through
 * IUcSubsystemIntegrationService.
 */
#region

using System;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

#endregion

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
	internal class UcSubsystemIntegrationService : IUcSubsystemIntegrationService
	{
		private readonly Guid privateSubsystemId;
		private readonly IUcSubsystemIntegrationInternalService ucSubsystemIntegrationInternalService;

		public UcSubsystemIntegrationService(
			Guid privateSubsystemId,
			IUcSubsystemIntegrationInternalService ucSubsystemIntegrationInternalService)
		{
			// Only the internal service is null-checked. The Guid is a value type and is accepted
			// as given.
			if (ucSubsystemIntegrationInternalService == null)
			{
				throw new ArgumentNullException("ucSubsystemIntegrationInternalService");
			}

			this.privateSubsystemId = privateSubsystemId;
			this.ucSubsystemIntegrationInternalService = ucSubsystemIntegrationInternalService;
		}

		#region IUcSubsystemIntegrationService Members

		bool IUcSubsystemIntegrationService.HasSubsystem(string subsystemIntegrationName)
		{
			return ucSubsystemIntegrationInternalService.HasSubsystem(privateSubsystemId, subsystemIntegrationName);
		}

		bool IUcSubsystemIntegrationService.HasPublishedNavigationNode(
			string subsystemIntegrationName,
			string nodePublicName)
		{
			return ucSubsystemIntegrationInternalService.HasPublishedNavigationNode(
				privateSubsystemId,
				subsystemIntegrationName,
				nodePublicName);
		}

		bool IUcSubsystemIntegrationService.TryGetPublishedNavigationNode(
			string subsystemIntegrationName,
			string nodePublicName, out NavigationNodePublishInfo node)
		{
			// The out node is whatever the internal service assigns, and this wrapper adds no
			// checks of its own.
			return ucSubsystemIntegrationInternalService.TryGetPublishedNavigationNode(
				privateSubsystemId,
				subsystemIntegrationName,
				nodePublicName, out node);
		}

		/// <summary>
		/// Пытается открыть ноду в системе навигации.
		/// В случае успеха дожидается отображения компонента представления (View) и заносит ноду в быстрый доступ.
		/// </summary>
		bool IUcSubsystemIntegrationService.TryExecuteNavigationNode(
			NavigationNodeExecutingPack executionPack)
		{
			// All the work happens in the internal service, and its result is returned unchanged.
			return ucSubsystemIntegrationInternalService.TryExecuteNavigationNode(privateSubsystemId, executionPack);
		}

		#endregion
	}
}
