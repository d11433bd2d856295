using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    
    /// <summary>
    /// Logon to start for the application
    /// </summary>
    public interface ILoginService
    {
        /// <summary>
        /// Interface for getting login information
        /// </summary>
        /// <returns>Login context</returns>
        IDataContext Login();
    }
}
