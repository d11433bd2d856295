/*
 * Keeps command node state in one local set per service and attaches event publishers to commands,
 * storing them in a work item's managed object collection named by the local set's FullCommandName
 * for that command. RegisterPublishers fills that collection, GetRegisteredPublishers and
 * UnregisterPublishers read and change it, and ExecuteCommand fires every publisher found in it
 * when the command's node is enabled. Because the collection lives in the work item passed to each
 * call, a lookup only finds publishers registered through that same work item.
 */
using System;
using System.Collections.Generic;

using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Shared;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    public class UcCommandService : IUcCommandService
    {
        #region Members

        /// <summary>
        /// Created once in the constructor from a new Guid and the work item's ID; every node
        /// lookup and every collection name in this class goes through it.
        /// </summary>
        private CommandNodeSet localSet;
        WorkItem workItem;

        #endregion Members

        #region Constructor.

        public UcCommandService(WorkItem workItem)
        {
            this.workItem = workItem;
            this.localSet = new CommandNodeSet(Guid.NewGuid(), workItem.ID, null, workItem);
        }// End UcCommandService's constructor.

        #endregion Constructor.

        #region Implementation of IUcCommandService.

        public CommandNode GetCommandNode(WorkItem workItem, string commandName)
        {
            return localSet.AcquireNodeContext(commandName, false).CommandNode;
        }

        public void SetCommandEnabled(WorkItem workItem, string commandName, bool enabled)
        {
            localSet.AcquireNodeContext(commandName, false).Enabled = enabled;
        }

        public void SetCommandVisible(WorkItem workItem, string commandName, bool visible)
        {
            localSet.AcquireNodeContext(commandName, false).Visible = visible;
        }

        /// <summary>
        /// Adds each given publisher under its Key and skips any whose key is already in the
        /// collection, so repeating a call adds nothing new; an empty list adds nothing.
        /// </summary>
        public void RegisterPublishers(
            WorkItem workItem,
            string commandName,
            List<CommandNodeEventPublisherBase> publishers)
        {
            if (string.IsNullOrEmpty(commandName))
                throw new ArgumentNullException("commandName");

            if (workItem == null)
                throw new ArgumentNullException("workItem");

            if (publishers == null)
                throw new ArgumentNullException("publicators");

            CommandNodeWriter writer = localSet.AcquireNodeContext(commandName, false);

            // The collection name comes from FullCommandName, the same name the lookup, unregister
            // and execute methods use, which is what ties them to this registration.
            ManagedObjectCollection<CommandNodeEventPublisherBase> pubList;
            // Acquire the collection of publisher.
            pubList = workItem.AcquireManagedObjectCollection<CommandNodeEventPublisherBase>(localSet.FullCommandName(commandName));
            foreach (CommandNodeEventPublisherBase pub in publishers)
            {
                if (!pubList.Contains(pub.Key))
                    pubList.Add(pub, pub.Key);
            }
        }// End UcCommandService.RegisterPublishers

        /// <summary>
        /// Builds publishers of the requested type, adds those whose Key is new, and returns only
        /// the ones added by this call. A second identical call therefore returns an empty list,
        /// and any publisher type other than CabCommand adds nothing and also returns an empty
        /// list.
        /// </summary>
        public IList<CommandNodeEventPublisherBase> RegisterPublishers(WorkItem workItem, string commandName, CommandNodeHandlerPublisherType publisher)
        {
            if (string.IsNullOrEmpty(commandName))
                throw new ArgumentNullException("commandName");

            if (workItem == null)
                throw new ArgumentNullException("workItem");


            List<CommandNodeEventPublisherBase> regList = new List<CommandNodeEventPublisherBase>();
            CommandNodeWriter writer = localSet.AcquireNodeContext(commandName, false);
            ManagedObjectCollection<CommandNodeEventPublisherBase> pubList;

            // Acquire the collection of publisher.
            pubList = workItem.AcquireManagedObjectCollection<CommandNodeEventPublisherBase>(localSet.FullCommandName(commandName));

            switch (publisher)
            {// Create publishers depends publisherType.
                // Here the cab command is named after commandName itself and is created in
                // workItem.Commands when missing, so a missing command does not stop registration.
                case CommandNodeHandlerPublisherType.CabCommand:

                    // Check that cab command with commandName is defined.
                    Command cabCmd = workItem.Commands[commandName];
                    if (cabCmd == null) // If not defined then create a new cab command.
                        cabCmd = workItem.Commands.AddNew<Command>(commandName);

                    // The publisher name is formatted from commandName and the cab command's Name,
                    // e.g. command Save whose cab command is named Save gives "Save
                    // CabCommand[Save]".
                    CommandNodeEventPublisherBase pub = new CommandNodeEvent2CabCommandPublisher(
                        String.Format("{0} CabCommand[{1}]", commandName, cabCmd.Name),
                        cabCmd);
                    

                    // Only new keys are added and reported back; an existing publisher with the
                    // same key stays in place.
                    if (!pubList.Contains(pub.Key))
                    {
                        pubList.Add(pub, pub.Key);
                        regList.Add(pub);
                    }// End if it commands already registered.

                    break;
                default:
                    break;
            }// End switch.

            // Return the collection of added publishers.
            return regList;
        }// End UcCommandService.RegisterPublishers

        /// <summary>
        /// Works like the overload above, but the cab command is found or created under
        /// handlerName, so several commands can publish to one shared cab command. Example:
        /// commands Save and SaveAs with handler DoSave, whose cab command is named DoSave, get
        /// publishers named "Save CabCommand[DoSave]" and "SaveAs CabCommand[DoSave]".
        /// </summary>
        public IList<CommandNodeEventPublisherBase> RegisterPublishers(WorkItem workItem, string commandName, string handlerName, CommandNodeHandlerPublisherType publisher)
        {
            if (string.IsNullOrEmpty(commandName))
                throw new ArgumentNullException("commandName");

            // Unlike the overload above, an empty handlerName is rejected here as well.
            if (string.IsNullOrEmpty(handlerName))
                throw new ArgumentNullException("handlerName");

            if (workItem == null)
                throw new ArgumentNullException("workItem");


            List<CommandNodeEventPublisherBase> regList = new List<CommandNodeEventPublisherBase>();
            CommandNodeWriter writer = localSet.AcquireNodeContext(commandName, false);
            ManagedObjectCollection<CommandNodeEventPublisherBase> pubList;

            // Acquire the collection of publisher.
            pubList = workItem.AcquireManagedObjectCollection<CommandNodeEventPublisherBase>(localSet.FullCommandName(commandName));

            switch (publisher)
            {// Create publishers depends publisherType.
                case CommandNodeHandlerPublisherType.CabCommand:

                    // Check that cab command with handlerName is defined.
                    Command cabCmd = workItem.Commands[handlerName];
                    if (cabCmd == null) // If not defined then create a new cab command.
                        cabCmd = workItem.Commands.AddNew<Command>(handlerName);

                    CommandNodeEventPublisherBase pub = new CommandNodeEvent2CabCommandPublisher(
                        String.Format("{0} CabCommand[{1}]", commandName, cabCmd.Name),
                        cabCmd);


                    if (!pubList.Contains(pub.Key))
                    {
                        pubList.Add(pub, pub.Key);
                        regList.Add(pub);
                    }// End if it commands already registered.

                    break;
                default:
                    break;
            }// End switch.

            // Return the collection of added publishers.
            return regList;
        }// End UcCommandService.RegisterPublishers

        /// <summary>
        /// Returns a new list copied from the collection, so changing it does not change the
        /// registrations; a command with no collection gives an empty list.
        /// </summary>
        public IList<CommandNodeEventPublisherBase> GetRegisteredPublishers(WorkItem workItem, string commandName)
        {
            if (string.IsNullOrEmpty(commandName))
                throw new ArgumentNullException("commandName");

            if (workItem == null)
                throw new ArgumentNullException("workItem");

            List<CommandNodeEventPublisherBase> publishers = new List<CommandNodeEventPublisherBase>();

            ManagedObjectCollection<CommandNodeEventPublisherBase> compubList;

            if (workItem.TryGetManagedObjectCollection<CommandNodeEventPublisherBase>(localSet.FullCommandName(commandName), out compubList))
                foreach (KeyValuePair<string, CommandNodeEventPublisherBase> pair in compubList)
                    publishers.Add(pair.Value);

            return publishers;
        }// End UcCommandService.GetRegisteredPublishers

        /// <summary>
        /// Removes each given publisher from the command's collection; nothing happens when that
        /// collection does not exist.
        /// </summary>
        public void UnregisterPublishers(WorkItem workItem, string commandName, List<CommandNodeEventPublisherBase> publishers)
        {
            if (string.IsNullOrEmpty(commandName))
                throw new ArgumentNullException("commandName");

            if (workItem == null)
                throw new ArgumentNullException("workItem");

            if (publishers == null)
                throw new ArgumentNullException("publicators");

            ManagedObjectCollection<CommandNodeEventPublisherBase> compubList;
            if (workItem.TryGetManagedObjectCollection<CommandNodeEventPublisherBase>(localSet.FullCommandName(commandName), out compubList))
                foreach (CommandNodeEventPublisherBase pub in publishers)
                    compubList.Remove(pub);
        }// End UcCommandService.UnregisterPublishers

        /// <summary>
        /// Uses the work item given to the constructor, so publishers registered against another
        /// work item are not fired by this overload.
        /// </summary>
        public void ExecuteCommand(object sender, CommandNodeEventArgs args)
        {
            ExecuteCommand(this.workItem, sender, args);
        }// End ExecuteCommand.

        public void ExecuteCommand(WorkItem workItem, object sender, CommandNodeEventArgs args)
        {
            if (workItem == null)
                throw new ArgumentNullException("workItem");

            if (args == null)
                throw new ArgumentNullException("args");

            if (args.Node == null)
                throw new ArgumentNullException("args.Node");

            // A disabled node returns quietly instead of throwing, after the argument checks above
            // have passed.
            if (!args.Node.Enabled)
                return;

            ManagedObjectCollection<CommandNodeEventPublisherBase> compubList;

            // The collection is found by the node's Name, so args.Node must carry the same name
            // used at registration; with no collection nothing fires.
            if (workItem.TryGetManagedObjectCollection<CommandNodeEventPublisherBase>(
                localSet.FullCommandName(args.Node.Name), out compubList))
            {
                // Publishers fire in collection order; an exception from one propagates and stops
                // the ones after it.
                foreach (KeyValuePair<string, CommandNodeEventPublisherBase> pair in compubList)
                    pair.Value.FireEvent(sender, args);
            }
        }// End ExecuteCommand.

        public void ExecuteCommand(
            WorkItem workItem,
            object sender,
            string commandName,
            string eventName,
            IDataContext callContext)
        {
            // Builds the event arguments around the local set's node for commandName, then goes
            // through the checked overload, so the node's Enabled state still gates firing.
            CommandNodeWriter cmdNodeWriter = localSet.AcquireNodeContext(commandName, false);
            CommandNodeEventArgs args = new CommandNodeEventArgs(
                eventName,
                cmdNodeWriter.CommandNode,
                callContext);
            ExecuteCommand(workItem, sender, args);
        }

        #endregion Implementation of IUcCommandService.
    }// End UcCommandService.
}
