/*
 * Keeps a map from action name to delegate and a list of conditions shared by all actions.
 * CanExecute asks every condition in registration order, and Execute runs the delegate with the
 * caller and target only when CanExecute agrees.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// Named actions of a WorkItem: an action runs when it has an implementation and every general
    /// condition allows it.
    /// </summary>
    public class ActionCatalogService : IActionCatalogService
    {
        /// <summary>
        /// Keyed by action name; registering the same name again replaces the earlier delegate.
        /// </summary>
        private readonly Dictionary<string, ActionDelegate> implementations = new Dictionary<string, ActionDelegate>();
        /// <summary>
        /// Duplicates are allowed, so a condition added twice is asked twice.
        /// </summary>
        private readonly List<IActionCondition> conditions = new List<IActionCondition>();

        public void RegisterActionImplementation(string action, ActionDelegate actionDelegate)
        {
            if (string.IsNullOrEmpty(action))
                throw new ArgumentNullException("action");
            if (actionDelegate == null)
                throw new ArgumentNullException("actionDelegate");
            implementations[action] = actionDelegate;
        }

        public void RegisterGeneralCondition(IActionCondition actionCondition)
        {
            if (actionCondition == null)
                throw new ArgumentNullException("actionCondition");
            conditions.Add(actionCondition);
        }

        public bool CanExecute(string action, WorkItem context, object caller, object target)
        {
            // With no conditions registered, TrueForAll yields true and any implemented action may
            // run; the first condition that returns false ends the check. A name with no
            // implementation gives false here rather than throwing.
            return implementations.ContainsKey(action)
                && conditions.TrueForAll(c => c.CanExecute(action, context, caller, target));
        }

        /// <summary>
        /// A condition that refuses leaves the action undone; an action without implementation throws.
        /// </summary>
        public void Execute(string action, WorkItem context, object caller, object target)
        {
            ActionDelegate implementation;
            // The implementation is looked up before any condition is asked, so a missing action
            // throws even where a condition would refuse it.
            if (!implementations.TryGetValue(action, out implementation))
                throw new ActionCatalogException(string.Format("The action [{0}] has no implementation.", action));
            if (CanExecute(action, context, caller, target))
                implementation(caller, target);
        }
    }
}
