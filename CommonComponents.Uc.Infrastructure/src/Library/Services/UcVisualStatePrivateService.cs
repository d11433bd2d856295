/*
 * Binds a fixed private subsystem id, given at construction, to the shared visual state service,
 * so a caller names only the context when asking for a refresh.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// Service for UC status changing.
    /// </summary>
    internal class UcVisualStatePrivateService : IUcVisualStatePrivateService
    {
        private Guid subsystemPrivateId;
        private IUcVisualStateInternalService visualStateService;

        [InjectionConstructor]
        public UcVisualStatePrivateService(Guid subsystemPrivateId, IUcVisualStateInternalService visualStateService)
        {
            this.subsystemPrivateId = subsystemPrivateId;
            this.visualStateService = visualStateService;
        }

        #region IUcVisualStateService Members

        public void DoRefreshVisualEnvironment(Guid contextId)
        {
            // The stored subsystem id goes with every refresh, so this instance refreshes only its
            // own subsystem's visual environment.
            this.visualStateService.Refresh(this.subsystemPrivateId, contextId);
        }

        #endregion
    }
}
