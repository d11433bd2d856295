using System;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{
    /// <summary>
    /// Represents arguments sent to event handler(s) when the command node event
    /// has been raised.
    /// </summary>
    [Serializable]
    public class CommandNodeEventArgs : EventArgs
    {
        #region Private fields
        string eventName;
        CommandNode node;
        IDataContext callContext;
        #endregion

        #region CommandNodeEventArgs' interface

        /// <summary>
        /// This constructor leaves CallContext null, so handlers must allow for a missing call
        /// context.
        /// </summary>
        public CommandNodeEventArgs(string eventName, CommandNode node)
            : this(eventName, node, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandNodeEventArgs"/> class.
        /// </summary>
        /// <param name="eventName">The event name.</param>
        /// <param name="node">The command node.</param>
        /// <param name="callContext">The context used in context of item.</param>
        public CommandNodeEventArgs(string eventName, CommandNode node, IDataContext callContext)
        {
            // Only null is rejected, so an empty event name is accepted.
            if (eventName == null)
            {
                throw new ArgumentNullException("eventName");
            }

            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            this.eventName = eventName;
            this.node = node;
            this.callContext = callContext;
        }

        /// <summary>
        /// Gets the event name.
        /// </summary>
        public string EventName
        {
            get { return eventName; }
        }

        /// <summary>
        /// Gets the command node.
        /// </summary>
        public CommandNode Node
        {
            get { return node; }
        }

        /// <summary>
        /// Context available from IItem implementation.
        /// For example, context of ToolStripItem.
        /// </summary>
        public IDataContext CallContext
        {
            get { return callContext; }
        }
        #endregion

    }
}
