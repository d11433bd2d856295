using System;
using System.Collections.Generic;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Service for management of subsystems
    /// </summary>
    [LocalOnly]
    public interface ISubsystemManagerService
    {
        /// <summary>
        /// World push on the environment.
        /// </summary>
        void EnvironmentWasPrepared();

        /// <summary>
        /// Get basic information about unified client
        /// </summary>
        UnifiedClientInfo UnifiedClientInfo { get; }

        /// <summary>
        /// Create internal provider,a nd return list of they identifiers 
        /// </summary>
        /// <returns></returns>
        IList<Guid> CreateProviders();

        /// <summary>
        /// Get information about subsystem by identifier
        /// </summary>
        /// <param name="id">Subsystem identifier</param>
        /// <returns></returns>
        PrivateSubsystemInstanceInfo GetInfo(Guid id);

        /// <summary>
        /// Get information about subsystem by provider instance
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        PrivateSubsystemInstanceInfo GetInfo(ISubsystemInstanceProvider instance);

        /// <summary>
        /// Get information about subsystem by integration name.
        /// </summary>
        /// <param name="requestingSubsystemPrivateId">Unique ID of subsystem which requested the information</param>
        /// <param name="subsystemName">Integration name of the subsystem</param>
        /// <returns></returns>
        PrivateSubsystemInstanceInfoView GetInfo(Guid requestingSubsystemPrivateId, string subsystemName);

        /// <summary>
        /// Get information about subsystem by integration name if possible.
        /// </summary>
        /// <param name="requestingSubsystemPrivateId">Unique ID of subsystem which requested the information</param>
        /// <param name="subsystemName">Integration name of the subsystem</param>
        /// <param name="info">Output subsystem information</param>
        /// <returns></returns>
        bool TryGetInfo(Guid requestingSubsystemPrivateId, string subsystemName, out PrivateSubsystemInstanceInfoView info);

        /// <summary>
        /// Get subsystem information by presentation context identifier.
        /// </summary>
        /// <param name="requestingSubsystemPrivateId">Unique ID of the subsystem which requested the information</param>
        /// <param name="presentationContextId">Presentation context identifier</param>
        /// <param name="infoView">Information about subsystem</param>
        /// <returns></returns>
        bool GetInfoViewByContextId(Guid requestingSubsystemPrivateId, Guid presentationContextId, out PrivateSubsystemInstanceInfoView infoView);

        /// <summary>
        /// Add virtaul subsystem
        /// </summary>
        /// <param name="info"></param>
        void AddVirtualSubsystem(PrivateVirtualSubsystemInstanceInfo info);

        /// <summary>
        /// Initialize subsystems with specific identifier.
        /// </summary>
        /// <param name="id">Subsystem identifier</param>
        void InitializeSubsytem(Guid id);

        /// <summary>
        /// Execute initialization all subsystem instances.
        /// </summary>
        /// <exception cref="TypeInitializationException">Could not initialize a subsystem instance.</exception>
        void InitializeSubsystems();

        /// <summary>
        /// Check the integration of subsystems
        /// </summary>
        /// <returns></returns>
        bool ValidateSubsystemIntegration();
    }
}
