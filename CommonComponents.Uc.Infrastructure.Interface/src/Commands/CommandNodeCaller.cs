using System;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{
    /// <summary>
    /// Класс позволяющий вызывать навигационные узлы в подсистеме.
    /// </summary>
    public class CommandNodeCaller
    {
        private CommandNode commandNode;
        private WorkItem nodeOwner;

        /// <summary>
        /// Создает новый экземпляр <see cref="CommandNodeCaller"/>.
        /// </summary>
        /// <param name="commandNode">Вызываемый навигационный узел.</param>
        /// <param name="nodeOwner">WorkItem, в котором был создан этот экземпляр <see cref="CommandNodeCaller"/>.</param>
        public CommandNodeCaller(CommandNode commandNode, WorkItem nodeOwner)
        {
            if (commandNode == null)
            {
                throw new ArgumentNullException("commandNode");
            }
            if (nodeOwner == null)
            {
                throw new ArgumentNullException("nodeOwner");
            }

            // Both references are required. The owner supplies the command service on every call.
            this.nodeOwner = nodeOwner;
            this.commandNode = commandNode;
        }

        #region public properties

        /// <summary>
        /// Навигационный узел.
        /// </summary>
        public CommandNode CommandNode
        {
            get { return this.commandNode; }
        }
        #endregion
        #region public methods

        /// <summary>
        /// Выполняет вызов команды.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="eventArgs">Аргументы события.</param>
        public virtual void ExecuteCommand(object sender, EventArgs eventArgs)
        {
            // A single-argument event is wrapped in a context under the name "EventArgs", with an
            // empty key.
            IDataContext context = new DataContext();
            context.Add(new TypedDataContextItem<EventArgs>("EventArgs", eventArgs));
            this.ExecuteCommand(sender, string.Empty, context);
        }

        /// <summary>
        /// Выполняет вызов команды.
        /// </summary>
        /// <param name="sender"><inheritdoc cref="ExecuteCommand(System.Object, EventArgs)" select='param[@name="sender"]'/></param>
        /// <param name="key">Ключ события.</param>
        /// <param name="callContext">Контекст вызова команды.</param>
        public virtual void ExecuteCommand(object sender, string key, IDataContext callContext)
        {
            // The service is resolved before the Enabled check, so a missing service throws even
            // for a disabled node.
            IUcCommandService commandService = nodeOwner.Services.Get<IUcCommandService>(true);
            // A disabled node is skipped silently; there is no exception and no return value to
            // signal it.
            if (this.commandNode.Enabled)
            {
                commandService.ExecuteCommand(nodeOwner, sender, new CommandNodeEventArgs(key, this.commandNode, callContext));
            }
        }
        #endregion
    }
}
