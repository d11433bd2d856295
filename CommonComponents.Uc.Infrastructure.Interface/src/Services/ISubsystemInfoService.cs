using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Service with information about subsystem.
    /// </summary>
    public interface ISubsystemInfoService
    {
        /// <summary>
        /// Subsystem information
        /// </summary>
        SubsystemInstanceInfoContext Info { get; }

        /// <summary>
        /// Subsystem provider
        /// </summary>
        ISubsystemInstanceProvider Provider { get; }
    }
}
