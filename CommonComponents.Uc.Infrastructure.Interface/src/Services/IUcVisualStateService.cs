using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Service for work with visual environment
    /// </summary>
    public interface IUcVisualStateService
    {
        /// <summary>
        /// Manual refresh subsystem
        /// </summary>
        /// <param name="contextId">Context identifier</param>
        void DoRefreshVisualEnvironment(Guid contextId); 
    }
}
