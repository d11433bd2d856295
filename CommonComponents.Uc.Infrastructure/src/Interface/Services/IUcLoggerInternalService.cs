using CommonComponents.Instrumentation;
using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// The unified client's logger: the host's logger service, or a silent one without it.
    /// </summary>
    [LocalOnly]
    public interface IUcLoggerInternalService : ILoggerService
    {
    }
}
