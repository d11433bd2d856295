using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{
    /// <summary>
    /// This holds one command node context per name. The first request for a name creates the node.
    /// </summary>
    public sealed class CommandNodeSet
    {
        private class StoredItem
        {
            public IDataContext node;
        }

        #region Private fields

        Dictionary<string, StoredItem> nodes;

        #endregion

        #region CommandNodeSet's interface

        public CommandNodeSet(Guid id, string name, CommandNodeSet parent, WorkItem workItem)
        {
            // An empty name is rejected the same way as a null one.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            Id = id;
            Name = name;
            nodes = new Dictionary<string, StoredItem>();
        }

        /// <summary>
        /// Gets identifier of the node.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets name used to find the node in parent node(s) context.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets a unique name of the command (using the unique id).
        /// </summary>
        /// <param name="commandName">The command name.</param>
        /// <returns>A unique name of the command.</returns>
        public string FullCommandName(string commandName)
        {
            // The Id in its default hyphenated form is followed directly by the command name, with
            // no separator. For example, the name "Save" becomes the 36-character Id followed by
            // "Save".
            return string.Format("{0}{1}", Id, commandName);
        }

        public bool Contains(string name)
        {
            return nodes.ContainsKey(name);
        }

        public CommandNodeWriter AcquireNodeContext(string name, bool localOnly)
        {
            StoredItem res;
            // On a first request the node is created with Enabled and Visible set to true,
            // prepared, and stored. Later requests return a new writer over the same stored node.
            if (!nodes.TryGetValue(name, out res))
            {
                res = new StoredItem();
                res.node = new DataContext(name);
                
                var wrt = new CommandNodeWriter(res.node);
                wrt.Name = name;
                wrt.FullName = FullCommandName(name);
                wrt.Enabled = true;
                wrt.Visible = true;
                wrt.AddPreparedNode();

                // The node is stored only after it is prepared. If preparation throws, the name
                // stays absent and a later call tries again.
                nodes.Add(name, res);

                return wrt;
            }

            return new CommandNodeWriter(res.node);
        }

        #endregion

    }
}
