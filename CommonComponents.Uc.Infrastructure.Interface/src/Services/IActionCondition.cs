using CommonComponents.Uc.Cab.Extension;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Allows to check if action/command can be executed at certain workitem using received caller and target.
    /// </summary>
    [LocalOnly]
    public interface IActionCondition
    {
        /// <summary>
        /// Method checks if action can be executed.
        /// </summary>
        /// <param name="action">Name of the action.</param>
        /// <param name="context">WorkItem context.</param>
        /// <param name="caller">The object which submitted generic action for execution.</param>
        /// <param name="target">Target to which action/command is applied.</param>
        /// <returns>True if action can be executed at certain workitem using received caller and target.</returns>
        bool CanExecute(string action, WorkItem context, object caller, object target);
    }
}
