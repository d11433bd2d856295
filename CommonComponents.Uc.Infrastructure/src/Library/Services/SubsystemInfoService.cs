/*
 * Offers a subsystem work item's provider and its instance info as a service; both properties read
 * through the work item on each access, so they reflect whatever SubsystemInstance the work item
 * holds at that moment.
 */
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Library.Services {
    internal class SubsystemInfoService : ISubsystemInfoService {
        private SubsystemWorkItem workItem;

        /// <summary>
        /// ObjectBuilder picks this constructor and supplies the SubsystemWorkItem.
        /// </summary>
        [InjectionConstructor]
        public SubsystemInfoService(SubsystemWorkItem workItem) {
            this.workItem = workItem;
        }

        #region ISubsystemInfoService Members

        public SubsystemInstanceInfoContext Info {
            get { return workItem.SubsystemInstance.InstanceInfo; }
        }

        public ISubsystemInstanceProvider Provider {
            get { return workItem.SubsystemInstance; }
        }

        #endregion
    }
}
