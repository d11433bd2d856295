using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// The root options service bound to the unified client's own (virtual) subsystem.
    /// </summary>
    [LocalOnly]
    public interface IUcOptionsPrivateService : IUcOptionsService
    {
    }
}
