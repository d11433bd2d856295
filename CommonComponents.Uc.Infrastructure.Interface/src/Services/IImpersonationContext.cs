using System;
using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface for internal use. Don't use it unless you work as a part of the Unified Client application developers team.
    /// 
    /// Impersonation context allows you to perform the impersonation within the block
    /// and automatically undo it when leaving the block. Other way to get the same
    /// functionality is to call Undo() method explicitly.
    /// </summary>
    [LocalOnly]
    public interface IImpersonationContext : IDisposable
    {
        /// <summary>
        /// Arbitrary State object that will be supplied to Router unchanged.
        /// </summary>
        /// <remarks>
        /// Usually to be populated by the caller with contextual information which router will pick up to make a routing
        /// decision.
        /// </remarks>
        object State { get; set; }

        /// <summary>
        /// Undo the impersonated context if there is any.
        /// </summary>
        /// <remarks>
        /// Calling this method when there is no currently impersonated identity in effect has no effect.
        /// </remarks>
        void Undo();
    }
}
