using System;
using CommonComponents.Uc.Infrastructure.Interface.Commands;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Callback interface for creating command caller
    /// </summary>
    public interface ICommandCallerConstructor: IDisposable
    {
        /// <summary>
        /// Create caller of element event with providing a registered the command
        /// </summary>
        /// <param name="commandName">Command name</param>
        /// <param name="caller">In case of success, output caller</param>
        /// <returns>True if success, otherwise, false</returns>
        bool TryCreateCaller(string commandName, out CommandNodeCaller caller);
    }
}
