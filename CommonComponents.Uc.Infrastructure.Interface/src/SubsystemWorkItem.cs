/*
 * Isolated WorkItem for a subsystem that exposes its subsystem's provider by asking a service
 * registered in the WorkItem's own services.
 */
using Microsoft.Practices.CompositeUI;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Interface
{
    /// <summary>
    /// WorkItem для подсистемы
    /// </summary>
    public class SubsystemWorkItem : IsolatedWorkItem
    {
        /// <summary>
        /// Подсистема, которая порожает данный контрол.
        /// </summary>
        public ISubsystemInstanceProvider SubsystemInstance
        {
            get
            {
                ISubsystemWorkItemInfoService service = Services.Get<ISubsystemWorkItemInfoService>();
                // With no such service registered, the property returns null rather than throwing.
                if (service == null)
                {
                    return null;
                }
                return service.SubsystemInstance;
            }
        }
    }
}
