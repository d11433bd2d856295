using CommonComponents.Uc.Cab.Extension;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Catalog of named actions: their implementations and the conditions that allow them.
    /// </summary>
    [LocalOnly]
    public interface IActionCatalogService
    {
        void RegisterActionImplementation(string action, ActionDelegate actionDelegate);

        void RegisterGeneralCondition(IActionCondition actionCondition);

        bool CanExecute(string action, WorkItem context, object caller, object target);

        void Execute(string action, WorkItem context, object caller, object target);
    }
}
