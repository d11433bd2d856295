/*
 * Looks up resource managers by key through a chain: each service checks its own dictionary first
 * and then defers to an optional parent service, which may defer to its own parent. Add and Remove
 * touch only the local dictionary, while Contains, Get and TryGet see the whole chain. The
 * TryGetObject and TryGetString overloads resolve a manager through TryGet and then read a named
 * resource from it. The array overloads try several managers in order and stop at the first hit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.ComponentModel;
using Microsoft.Practices.CompositeUI.Utility;
using CommonComponents.Exceptions;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
	public class UcResourceManagersService : IUcResourceManagersService
	{
		Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();
		/// <summary>
		/// Null ends the chain; a local entry hides a parent entry under the same key.
		/// </summary>
		IUcResourceManagersService parentManager;

		/// <param name="parentManager">Может быть null</param>
		public UcResourceManagersService(IUcResourceManagersService parentManager)
		{
			this.parentManager = parentManager;
		}

		#region IUcResourceManagersService Members

		public void Add(string key, ResourceManager manager)
		{
			// A duplicate local key throws ArgumentException from Dictionary.Add; a key already
			// held by a parent is allowed and then shadows it.
			managers.Add(key, manager);
		}

		public bool Contains(string key)
		{
			return managers.ContainsKey(key) || (parentManager != null && parentManager.Contains(key));
		}

		public bool Contains(ResourceManager manager)
		{
			return managers.ContainsValue(manager) || (parentManager != null && parentManager.Contains(manager));
		}

		public ResourceManager Get(string key)
		{
			ResourceManager manager;
			if (managers.TryGetValue(key, out manager))
				return manager;
			else if (parentManager != null)
				return parentManager.Get(key);
				
			// Reached only at the root of the chain, since a parent's Get either returns or throws
			// itself.
			throw new KeyNotFoundException(string.Format("The resource manager with Name: [{0}] not found.", key));
		}

		public bool TryGet(string key, out ResourceManager manager)
		{
			// If the local lookup fails, manager is left null and the parent call then overwrites
			// it.
			return managers.TryGetValue(key, out manager) || 
				(parentManager != null && parentManager.TryGet(key, out manager));
		}

		public bool Remove(string key)
		{
			// Entries in parent services stay visible, so Contains can still return true after a
			// successful Remove.
			return managers.Remove(key);
		}

		public bool TryGetObject(string managerName, string objectName, out object value)
		{
			if (string.IsNullOrEmpty(managerName))
				throw new ArgumentNullException("managerName");
			if (string.IsNullOrEmpty(objectName))
				throw new ArgumentNullException("objectName");

			value = null;

			ResourceManager manager;
			if (this.TryGet(managerName, out manager))
			{
				value = manager.GetObject(objectName);
				// A manager that exists but has no such resource still yields false, with value
				// null.
				return (value != null);
			}
			else
				return false;
		}

		public bool TryGetObject(string[] managerNames, string objectName, out object value)
		{
			if (managerNames == null)
				throw new ArgumentNullException("managerNames");
			if (string.IsNullOrEmpty(objectName))
				throw new ArgumentNullException("objectName");

			value = null;

			// Order matters: with ["A", "B"] and the name present in both managers, A's resource
			// is returned. An empty array gives false, and a null or empty name inside the array
			// throws from the single-name overload.
			foreach (string managerName in managerNames)
			{
				if (this.TryGetObject(managerName, objectName, out value))
					return true;
			}

			return false;
		}

		public bool TryGetString(string managerName, string stringName, out string value)
		{
			if (string.IsNullOrEmpty(managerName))
				throw new ArgumentNullException("managerName");
			if (string.IsNullOrEmpty(stringName))
				throw new ArgumentNullException("objectName");

			value = null;

			ResourceManager manager;
			if (this.TryGet(managerName, out manager))
			{
				// ResourceManager.GetString resolves the name against the current UI culture, with
				// culture fallback.
				value = manager.GetString(stringName);
				return (value != null);
			}
			else
				return false;
		}

		public bool TryGetString(string[] managerNames, string stringName, out string value)
		{
			if (managerNames == null)
				throw new ArgumentNullException("managerNames");
			if (string.IsNullOrEmpty(stringName))
				throw new ArgumentNullException("objectName");

			value = null;

			foreach (string managerName in managerNames)
			{
				if (this.TryGetString(managerName, stringName, out value))
					return true;
			}

			return false;
		}

		#endregion
	}
}
