/*
 * Keeps a registry of command node sets keyed by a private subsystem id together with a set name,
 * which every call combines into a NodeLocatorKey. AddSet, RemoveSet and ContainsSet edit or query
 * that one dictionary. Each lookup builds a fresh key, so it finds a stored set only through
 * NodeLocatorKey's equality. The enable, disable, show and hide operations first look the set up
 * by the same pair of values.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Windows.Forms;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
	internal class CnsManagerInternalService : ICnsManagerInternalService
	{
		/// <summary>
		/// Holds one set per pair of subsystem id and name; the same name may appear under
		/// different subsystem ids.
		/// </summary>
		private Dictionary<NodeLocatorKey, CommandNodeSet> nodesDictionary;
		private WorkItem workItem;

		[InjectionConstructor]
		public CnsManagerInternalService(WorkItem workItem)
		{
			this.workItem = workItem;
			this.nodesDictionary = new Dictionary<NodeLocatorKey, CommandNodeSet>();
		}

		#region ICnsManagerInternalService Members

		public void AddSet(Guid privateSubsystemId, CommandNodeSet commandsSet)
		{
			// The key uses only commandsSet.Name. Dictionary.Add throws ArgumentException when the
			// pair is already registered, so a second set with that name for one subsystem is
			// rejected rather than replacing the first.
			nodesDictionary.Add(new NodeLocatorKey(privateSubsystemId, commandsSet.Name), commandsSet);
		}

		public void RemoveSet(Guid privateSubsystemId, string setName)
		{
			nodesDictionary.Remove(new NodeLocatorKey(privateSubsystemId, setName));
		}

		/// <summary>
		/// Only the set's Name enters the key, so this removes whatever set is stored under that
		/// name, even a different instance; a missing key is ignored.
		/// </summary>
		public void RemoveSet(Guid privateSubsystemId, CommandNodeSet commandsSet)
		{
			nodesDictionary.Remove(new NodeLocatorKey(privateSubsystemId, commandsSet.Name));
		}

		public bool ContainsSet(Guid privateSubsystemId, CommandNodeSet commandsSet)
		{
			return nodesDictionary.ContainsKey(new NodeLocatorKey(privateSubsystemId, commandsSet.Name));
		}

		public void EnableSet(Guid privateSubsystemId, string setName)
		{
			CommandNodeSet set;
			// An unregistered pair returns quietly, so callers need no prior ContainsSet check.
			if (!nodesDictionary.TryGetValue(new NodeLocatorKey(privateSubsystemId, setName), out set))
				return;

			throw new NotImplementedException();
		}

		public void DisableSet(Guid privateSubsystemId, string setName)
		{
			CommandNodeSet set;
			if (!nodesDictionary.TryGetValue(new NodeLocatorKey(privateSubsystemId, setName), out set))
				return;

			throw new NotImplementedException();
		}

		public void ShowSet(Guid privateSubsystemId, string setName)
		{
			CommandNodeSet set;
			if (!nodesDictionary.TryGetValue(new NodeLocatorKey(privateSubsystemId, setName), out set))
				return;

			throw new NotImplementedException();
		}

		public void HideSet(Guid privateSubsystemId, string setName)
		{
			CommandNodeSet set;
			if (!nodesDictionary.TryGetValue(new NodeLocatorKey(privateSubsystemId, setName), out set))
				return;

			throw new NotImplementedException();
		}

		#endregion
	}
}
