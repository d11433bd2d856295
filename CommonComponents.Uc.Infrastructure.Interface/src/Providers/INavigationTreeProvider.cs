using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{
    /// <summary>
    /// Navigation tree provider.
    /// </summary>
    public interface INavigationTreeProvider: INavigationTreeService
    {
        /// <summary>
        /// Move tree to freat root state.
        /// </summary>
        void UnRegister();
    }
}
