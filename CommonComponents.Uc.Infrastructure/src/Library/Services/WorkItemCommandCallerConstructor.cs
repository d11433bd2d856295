/*
 * Builds command callers bound to one work item. TryCreateCaller looks up the command node by name
 * through the work item's IUcCommandService and wraps it, together with the work item, in a
 * CommandNodeCaller. Dispose drops the work item reference, after which TryCreateCaller throws.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Library.Services {
    public class WorkItemCommandCallerConstructor : ICommandCallerConstructor, IDisposable {
        private WorkItem workItem;
        public WorkItemCommandCallerConstructor(WorkItem workItem) {
            if (workItem == null)
                throw new ArgumentNullException("workItem");

            this.workItem = workItem;
        }
        #region ICommandCallerConstructor Members

        public bool TryCreateCaller(string commandName, out CommandNodeCaller caller) {
            // After Dispose the field is null, so this check reports ArgumentNullException for
            // workItem.
            if (this.workItem == null)
                throw new ArgumentNullException("workItem");

            // An empty name is reported as ArgumentNullException as well, not ArgumentException.
            if(String.IsNullOrEmpty(commandName))
                throw new ArgumentNullException("commandName");

            // Get with true throws if the work item has no command service.
            IUcCommandService cs = this.workItem.Services.Get<IUcCommandService>(true);
            CommandNode cn = cs.GetCommandNode(this.workItem, commandName);

            caller = new CommandNodeCaller(cn, this.workItem);

            // The method returns true whenever it returns at all; failure shows only as an
            // exception.
            return true;
        }
        #endregion


        #region IDisposable Members

        public void Dispose() {
            this.workItem = null;
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
