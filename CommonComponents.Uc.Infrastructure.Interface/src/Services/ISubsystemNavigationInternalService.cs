using System;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{

    /// <summary>
    /// Service for provide internel functions for navigation
    /// </summary>
    [LocalOnly]
    public interface ISubsystemNavigationInternalService
    {

        /// <summary>
        /// Reset active subsystem
        /// </summary>
        void ResetActiveSubsystem();

        /// <summary>
        /// Check if subsystem is active
        /// </summary>
        /// <param name="privateId"></param>
        /// <returns></returns>
        bool IsActive(Guid privateId);

        /// <summary>
        /// Active subsystem
        /// </summary>
        /// <param name="privateId"></param>
        /// <param name="instanceInfo"></param>
        /// <returns></returns>
        bool TrySetActiveSubsystem(Guid privateId, out PrivateSubsystemInstanceInfo instanceInfo);
    }
}
