/*
 * Creates command callers for the commands of one attached window. AttachToWindow must be called
 * first; until then, or after Dispose, TryCreateCaller returns false. Once a window is attached,
 * the named command node is looked up through the command service of that window's work item and
 * wrapped together with the work item.
 */
using System;

using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Shared;

using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    public class WindowCommandCallerConstructor : ICommandCallerConstructor
    {
        private WindowInfo window;


        public void AttachToWindow(IWindowInfo window)
        {
            // The cast requires the concrete WindowInfo type, so another IWindowInfo
            // implementation throws InvalidCastException; passing null detaches the window.
            this.window = (WindowInfo)window;
        }

        public bool TryCreateCaller(string commandName, out CommandNodeCaller caller)
        {
            if (window == null)
            {
                caller = null;
                return false;
            }

            WorkItem workItem = window.WorkItem;
			
			if (workItem == null)
                throw new ArgumentNullException("workItem");
            if (string.IsNullOrEmpty(commandName))
                throw new ArgumentNullException("commandName");
			
            // Passing true makes the lookup throw instead of returning null when no command
            // service is registered.
            IUcCommandService workService = workItem.Services.Get<IUcCommandService>(true);

            CommandNode node = workService.GetCommandNode(workItem, commandName);
			
            caller = new CommandNodeCaller(node, workItem);
            return true;
        }

        public void Dispose()
        {
            window = null;
            GC.SuppressFinalize(this);
        }
    }
}
