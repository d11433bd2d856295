/*
 * Builds a data context named after a command and exposes it as IDataContext purely by delegation:
 * the constructor wraps a new DataContext in a DataContextHelper, and every interface member then
 * forwards to that one helper. All members are explicit interface implementations, so callers
 * reach the context only through an IDataContext reference. Items added, removed or looked up that
 * way all land in the same helper.
 */
using System;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	/// <summary>
	/// Implements a collection based context.
	/// </summary>
	/// <remarks>Instances of this class could be stored in <see cref="CommonComponents.Uc.Infrastructure.Interface.Contexts.SmartPartInfo"/> using <see cref="CommonComponents.Uc.Infrastructure.Interface.Contexts.SmartPartInfo.ContextItem"/> property.</remarks>
	[Serializable]
	public class CommandNodeContext : IDataContext
	{
		#region Private Fields

		/// <summary>
		/// Created once in the constructor and never replaced, so every forwarding member below
		/// shares this single store for the lifetime of the instance.
		/// </summary>
		private DataContextHelper internalContext;

		#endregion Private Fields

		#region Ctors

		/// <summary>
		/// Creates a <see cref="T:CommandNodeContext"/> instance.
		/// </summary>
		public CommandNodeContext(string commandName)
		{
			// The name is a fixed prefix plus commandName: "Save" yields "Context:
			// CommonComponents.Uc.CommandNodeContext.Save", while a null commandName concatenates
			// as empty and leaves the name ending in a dot. The second argument is null here,
			// where MessageInfoContext passes its parent context.
			this.internalContext = new DataContextHelper(new DataContext("Context: CommonComponents.Uc.CommandNodeContext." + commandName, null, false));
		}

		#endregion Ctors

		#region IDataContext interface

		string IDataContext.Name => this.internalContext.Name;

		bool IDataContext.HideParentContext => this.internalContext.HideParentContext;

		IDataContext IDataContext.ParentContext => this.internalContext.ParentContext;

		/// <summary>
		/// Children are created by the helper, which was given only the inner DataContext, so a
		/// child cannot hang off this wrapper object itself.
		/// </summary>
		IDataContext IDataContext.CreateChildContext(string name) => this.internalContext.CreateChildContext(name);

		IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext) => this.internalContext.CreateChildContext(name, hideParentContext);

		int IDataContext.Count => this.internalContext.Count;

		void IDataContext.Clear() => this.internalContext.Clear();

		bool IDataContext.IsReadOnly => this.internalContext.IsReadOnly;

		void IDataContext.Add(IDataContextItem item) => this.internalContext.Add(item);

		bool IDataContext.Remove(IDataContextItem item) => this.internalContext.Remove(item);

		bool IDataContext.Remove(string name) => this.internalContext.Remove(name);

		bool IDataContext.Contains(string name) => this.internalContext.Contains(name);

		bool IDataContext.Contains(string name, bool localOnly) => this.internalContext.Contains(name, localOnly);

		bool IDataContext.Contains(IDataContextItem item, bool localOnly) => this.internalContext.Contains(item, localOnly);

		IDataContextItem IDataContext.GetItem(string name) => this.internalContext.GetItem(name);

		IDataContextItem IDataContext.GetItem(string name, bool localOnly) => this.internalContext.GetItem(name, localOnly);

		bool IDataContext.TryGetItem(string name, out IDataContextItem item) => this.internalContext.TryGetItem(name, out item);

		bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item) => this.internalContext.TryGetItem(name, localOnly, out item);

		System.Collections.Generic.ICollection<IDataContextItem> IDataContext.Collection => this.internalContext.Collection;

		bool IDataContext.IsDisposed => this.internalContext.IsDisposed;

		System.Collections.Generic.IEnumerator<IDataContextItem> System.Collections.Generic.IEnumerable<IDataContextItem>.GetEnumerator() => this.internalContext.GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.internalContext.GetEnumerator();

		#endregion IDataContext interface
	}
}
