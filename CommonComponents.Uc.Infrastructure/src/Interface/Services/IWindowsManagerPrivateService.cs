using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// The root window manager bound to the unified client's own (virtual) subsystem.
    /// </summary>
    [LocalOnly]
    public interface IWindowsManagerPrivateService : IWindowsManagerService
    {
    }
}
