using CommonComponents.Uc.Cab.Extension;
using Microsoft.Practices.CompositeUI.Services;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface for internal use. Don't use it unless you work as a part of the Unified Client application developers team.
    /// 
    /// The impersonation service allows to apply impersonation to the code that might
    /// need rights of another user to be accomplished.
    /// 
    /// Impersonation is done by replacing the WindowsIdentity that represents the user that owns
    /// calling thread and that is accessed by WindowsPrincipal.
    /// </summary>
    [LocalOnly]
    public interface IImpersonationService
    {
        /// <summary>
        /// Authentication service to be used while replacing the identities.
        /// </summary>
        IAuthenticationService AuthenticationService { get; }

        /// <summary>
        /// Method for open IImpersonationContext
        /// </summary>
        /// <returns></returns>
        IImpersonationContext Impersonate();
    }
}
