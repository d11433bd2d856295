using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Library.VirtualSubsystem
{
    internal partial class FavoriteTreeProvider : ISubsystemFavoriteTreeProvider
    {
    }
}
