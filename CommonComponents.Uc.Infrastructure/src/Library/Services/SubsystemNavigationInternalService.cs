/*
 * Tracks which subsystem instance is currently active, keyed by its private Guid.
 * TrySetActiveSubsystem asks the subsystem manager for the instance and switches the active id
 * only when one is found. IsActive compares a given id with the stored one, and
 * ResetActiveSubsystem puts it back to Guid.Empty.
 */
using System;

using CommonComponents.ExceptionHandling;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;

using CommonComponents.Uc.Infrastructure.Interface;

using Microsoft.Practices.ObjectBuilder;


using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;


namespace CommonComponents.Uc.Infrastructure.Library.Services 
{
	internal class SubsystemNavigationInternalService : ISubsystemNavigationInternalService
	{
		private ISubsystemManagerService subsystemManagerService;
	    private IExceptionPolicy exceptionPolicyService;
	    private IUcVisualStateInternalService visualStateService;

	    /// <summary>
	    /// Guid.Empty means no subsystem is active, so IsActive(Guid.Empty) returns true after a
	    /// reset.
	    /// </summary>
	    private Guid activeSubsystem = Guid.Empty;
		
        [InjectionConstructor]
        public SubsystemNavigationInternalService(
            ISubsystemManagerService subsystemManagerService,
            IUcVisualStateInternalService visualStateService,
            IExceptionPolicy exceptionPolicyService)
		{
			// All three dependencies are required; a null one stops construction with an
			// ArgumentNullException naming that parameter.
			if (subsystemManagerService == null)
				throw new ArgumentNullException("subsystemManagerService");
			
			if (visualStateService == null)
				throw new ArgumentNullException("visualStateService");
            
			if (exceptionPolicyService == null)
				throw new ArgumentNullException("exceptionPolicyService");
			

			this.subsystemManagerService = subsystemManagerService;
		    this.exceptionPolicyService = exceptionPolicyService;
            this.visualStateService = visualStateService;
		}
		
        public void ResetActiveSubsystem()
        {
            activeSubsystem = Guid.Empty;
        }

        public bool IsActive(Guid privateId)
        {
            return activeSubsystem.Equals(privateId);
        }

        /// <summary>
        /// On failure the previous active id is kept and instanceInfo is null; for example, an
        /// unknown id leaves a formerly active subsystem still active.
        /// </summary>
        public bool TrySetActiveSubsystem(Guid privateId, out PrivateSubsystemInstanceInfo instanceInfo)
        {
            instanceInfo = null;

            PrivateSubsystemInstanceInfo subsystem = subsystemManagerService.GetInfo(privateId);

            if (subsystem == null)
                return false;
  
            activeSubsystem = privateId;
            instanceInfo = subsystem;
            return true;
        }
	}
}
