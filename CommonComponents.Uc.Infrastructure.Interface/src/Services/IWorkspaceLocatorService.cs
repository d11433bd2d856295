/*
 * Declares a lookup for the IWorkspace that holds a given smart part within a work item.
 */
using CommonComponents.Uc.Cab.Extension;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    [LocalOnly]
    public interface IWorkspaceLocatorService
    {
        IWorkspace FindContainingWorkspace(WorkItem workItem, object smartPart);
    }
}
