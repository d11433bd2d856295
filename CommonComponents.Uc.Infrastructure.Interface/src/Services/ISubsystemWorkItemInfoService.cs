using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{


    /// <summary>
    /// Service with information about root workitem of a subsystem.
    /// </summary>
    public interface ISubsystemWorkItemInfoService
    {

        /// <summary>
        /// Subsystem instance
        /// </summary>
        ISubsystemInstanceProvider SubsystemInstance { get; }
    }
}
