/*
 * Describes one real subsystem instance supplied by a provider and lets commands be called inside
 * it. An instance starts uninitialized with a fresh Guid. MarkInitialized must then be called
 * exactly once with the subsystem's WorkItem, which is stored and used to build the nested caller
 * constructor. Until then SubsystemWorkItem and CommandCallerConstructor return null. The nested
 * constructor turns a command name into a CommandNodeCaller through the command service of that
 * WorkItem.
 */
using System;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Commands;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// класс описывающий реальный экземпляр подсистемы, являющейся объектом для интеграции
    /// </summary>
    public sealed class PrivateRealSubsystemInstanceInfo: PrivateSubsystemInstanceInfo
    {
        /// <summary>
        /// New for each instance, so two infos for the same provider still differ in PrivateId and
        /// hash code.
        /// </summary>
        private Guid privateId;
        private ISubsystemInstanceProvider provider;
        private bool initialized;
        private WorkItem subsystemWorkItem;
        private ICommandCallerConstructor commandCallerConstructor;

        /// <summary>
        /// Создаст новый экземпляр <see cref="PrivateRealSubsystemInstanceInfo"/>
        /// </summary>
        /// <param name="provider"><see cref="ISubsystemInstanceProvider"/> который предоставил подсистему</param>
        public PrivateRealSubsystemInstanceInfo(ISubsystemInstanceProvider provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            // Checked here because Info and the error message in MarkInitialized both read
            // provider.InstanceInfo later.
            if (provider.InstanceInfo == null)
            {
                throw new InvalidOperationException(string.Format("The provider [{0}] property InstanceInfo must be not null.", provider.GetType().FullName));
            }

            //создадим новый идентификатор
            this.privateId = Guid.NewGuid();
            this.provider = provider;
            this.initialized = false;
        }

        #region overridden methods
        public override void MarkInitialized(WorkItem subsystemWorkItem)
        {
            if (subsystemWorkItem == null)
            {
                throw new ArgumentNullException("subsystemWorkItem");
            }
            // A second call throws, so the stored WorkItem and caller constructor are set only
            // once.
            if (this.initialized)
            {
                throw new InvalidOperationException(string.Format("The provider [{0}] with name [{1}] already Initialized.", this.provider.GetType().FullName, this.provider.InstanceInfo.Name));
            }

            this.subsystemWorkItem = subsystemWorkItem;

            // The constructor is bound to this WorkItem, so every caller it creates resolves
            // commands in the subsystem's own WorkItem.
            this.commandCallerConstructor = new WorkItemCommandCallerConstructor(this.subsystemWorkItem);
            this.initialized = true;
        }
        #endregion

        public override bool IsRealSubsystem
        {
            get { return true; }
        }

        public override bool Initialized
        {
            get { return this.initialized; }
        }

        public override ISubsystemInstanceProvider Provider
        {
            get { return this.provider; }
        }

        public override Guid PrivateId
        {
            get { return this.privateId; }
        }

        public override WorkItem SubsystemWorkItem
        {
            get { return this.subsystemWorkItem; }
        }

        public override ICommandCallerConstructor CommandCallerConstructor
        {
            get { return this.commandCallerConstructor; }
        }

        /// <summary>
        /// Read from the provider on each access rather than copied at construction.
        /// </summary>
        public override SubsystemInstanceInfoContext Info
        {
            get { return this.Provider.InstanceInfo; }
        }

        #region overridden methods
        /// <summary>
        /// Based only on privateId, which does not change after construction.
        /// </summary>
        public override int GetHashCode()
        {
            return privateId.GetHashCode();
        }
        #endregion

        #region private classes
        private class WorkItemCommandCallerConstructor : ICommandCallerConstructor
        {
            private WorkItem workItem;
            public WorkItemCommandCallerConstructor(WorkItem workItem)
            {
                if (workItem == null)
                {
                    throw new ArgumentNullException("workItem");
                }

                this.workItem = workItem;
            }

            #region ICommandCallerConstructor Members

            /// <summary>
            /// Looks the named command node up through the WorkItem's IUcCommandService and wraps
            /// it with the same WorkItem as owner. A null or empty name throws
            /// ArgumentNullException, and after Dispose the cleared field makes every call throw as
            /// well.
            /// </summary>
            public bool TryCreateCaller(string commandName, out CommandNodeCaller caller)
            {
                if (this.workItem == null)
                {
                    throw new ArgumentNullException("workItem");
                }

                if (string.IsNullOrEmpty(commandName))
                {
                    throw new ArgumentNullException("commandName");
                }

                IUcCommandService commandService = this.workItem.Services.Get<IUcCommandService>(true);
                CommandNode commandNode = commandService.GetCommandNode(this.workItem, commandName);
                // If GetCommandNode returns null, the CommandNodeCaller constructor throws
                // ArgumentNullException instead of this method returning false.
                caller = new CommandNodeCaller(commandNode, this.workItem);

                // No path returns false; failures surface only as exceptions.
                return true;
            }
            #endregion

            #region IDisposable Members

            /// <summary>
            /// Clears only the reference; the WorkItem itself is not disposed.
            /// </summary>
            public void Dispose()
            {
                this.workItem = null;
            }
            #endregion
        }
        #endregion
    }
}
