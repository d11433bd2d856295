using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Service of the event log
    /// </summary>
    [LocalOnly]
    public interface IUcEventLogService
    {
        /// <summary>
        /// Register an entry
        /// </summary>
        /// <param name="logEntry">Log entry</param>
        void RegisterEntry(UcEventLogEntry logEntry);
    }
}
