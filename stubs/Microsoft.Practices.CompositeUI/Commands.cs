// Stand-in for CAB's commands (Microsoft.Practices.CompositeUI.Commands): a named Command in WorkItem.Commands,
// its Status, and the [CommandHandler("name")] methods the builder wires to it; Execute(sender, e) (this code's
// fork) calls the handlers while the command is enabled.
using System;

namespace Microsoft.Practices.CompositeUI.Commands
{
    public enum CommandStatus
    {
        Enabled,
        Disabled,
        Unavailable
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandHandlerAttribute : Attribute
    {
        private readonly string commandName;

        public CommandHandlerAttribute(string commandName)
        {
            this.commandName = commandName;
        }

        public string CommandName
        {
            get { return commandName; }
        }
    }

    public class Command
    {
        private EventHandler handlers;

        public string Name { get; internal set; }

        public CommandStatus Status { get; set; }

        public void Execute(object sender, EventArgs e)
        {
            EventHandler current = handlers;
            if (Status == CommandStatus.Enabled && current != null)
                current(sender, e);
        }

        internal void AddHandler(EventHandler handler)
        {
            handlers += handler;
        }
    }
}
