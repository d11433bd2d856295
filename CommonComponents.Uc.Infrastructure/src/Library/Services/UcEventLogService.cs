/*
 * Passes each log entry to the shared internal log service together with the subsystem id fixed at
 * construction, so callers of this service never supply that id themselves.
 */
using System;
using CommonComponents.Instrumentation.Contract;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{    
    internal class UcEventLogService : IUcEventLogService
    {
        private Guid subsystemPrivateId;
        private IUcEventLogInternalService ucEventLogInternalService;

        public UcEventLogService(Guid subsystemPrivateId, IUcEventLogInternalService ucEventLogInternalService)
        {
            this.subsystemPrivateId = subsystemPrivateId;
            this.ucEventLogInternalService = ucEventLogInternalService;
        }
        #region IUcEventLogService Members

        public void RegisterEntry(UcEventLogEntry logEntry)
        {
            // A null entry is rejected here, before any call reaches the internal service.
            if (logEntry == null)
                throw new ArgumentNullException("logEntry");

            ucEventLogInternalService.RegisterEntry(subsystemPrivateId, logEntry);
        }

        #endregion
    }
}
