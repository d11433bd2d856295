/*
 * A serializable message that carries a creation time, a fault flag and a data context of named
 * items. Every explicit IDataContext member and both enumerators forward to one inner context
 * created in the constructor. The inner context is not excluded from serialization, while the
 * helper over it is and gets rebuilt lazily for subclasses.
 */
namespace CommonComponents.Communication.Transport {
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using CommonComponents.Shared;

	/// <summary>
	///     Представляет сообщение, которое можно передать с помощью <see cref="ITransportChannel" />.
	/// </summary>
	[Serializable]
	public class TransportMessage : IDataContext {
		/// <summary>
		/// Set to local time at construction; MessageTime can overwrite it.
		/// </summary>
		private DateTime messageTime;
		/// <summary>
		/// Assigned only in the constructor, so all delegated members see the same store for the
		/// message's lifetime.
		/// </summary>
		private IDataContext context;
		/// <summary>
		/// The helper is not serialized; InternalContext rebuilds it on first access after
		/// deserialization.
		/// </summary>
		[NonSerialized] private DataContextHelper internalContext;

		/// <summary>
		///     Создает новый экземпляр класса <see cref="TransportMessage" />.
		/// </summary>
		public TransportMessage() {
			// Local clock time, not UTC, so values from hosts in different time zones do not
			// compare directly.
			this.messageTime = DateTime.Now;
			this.IsFault = false;
			// Every message gets its own context under this fixed name, which IDataContext.Name
			// then returns.
			this.context = new DataContext("CommunicationMessageContext");
			// Built eagerly over the same context; InternalContext handles the case where this
			// field is null.
			this.internalContext = new DataContextHelper(this.context);
		}

		/// <summary>
		/// The null-coalescing assignment creates one helper on first access while the field is
		/// null, and later calls reuse it.
		/// </summary>
		protected DataContextHelper InternalContext {
			get { return this.internalContext ?? (this.internalContext = new DataContextHelper(this.context)); }
		}

		/// <summary>
		///     Получает или задает дату создания сообщения.
		/// </summary>
		public DateTime MessageTime {
			get { return this.messageTime; }
			set { this.messageTime = value; }
		}

		/// <summary>
		///     Получает или задает маркер ошибки сообщения.
		/// </summary>
		public bool IsFault { get; set; }

		/// <summary>
		/// Explicit implementations keep these members off the public surface, so callers must cast
		/// to IDataContext; each forwards unchanged to the inner context.
		/// </summary>
		string IDataContext.Name {
			get { return this.context.Name; }
		}

		bool IDataContext.HideParentContext {
			get { return this.context.HideParentContext; }
		}

		IDataContext IDataContext.ParentContext {
			get { return this.context.ParentContext; }
		}

		IDataContext IDataContext.CreateChildContext(string name) {
			return this.context.CreateChildContext(name);
		}

		IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext) {
			return this.context.CreateChildContext(name, hideParentContext);
		}

		int IDataContext.Count {
			get { return this.context.Count; }
		}

		/// <summary>
		/// Empties only the inner context's items; MessageTime and IsFault keep their values.
		/// </summary>
		void IDataContext.Clear() {
			this.context.Clear();
		}

		bool IDataContext.IsReadOnly {
			get { return this.context.IsReadOnly; }
		}

		void IDataContext.Add(IDataContextItem item) {
			this.context.Add(item);
		}

		bool IDataContext.Remove(IDataContextItem item) {
			return this.context.Remove(item);
		}

		bool IDataContext.Remove(string name) {
			return this.context.Remove(name);
		}

		bool IDataContext.Contains(string name) {
			return this.context.Contains(name);
		}

		bool IDataContext.Contains(string name, bool localOnly) {
			return this.context.Contains(name, localOnly);
		}

		bool IDataContext.Contains(IDataContextItem item, bool localOnly) {
			return this.context.Contains(item, localOnly);
		}

		IDataContextItem IDataContext.GetItem(string name) {
			return this.context.GetItem(name);
		}

		IDataContextItem IDataContext.GetItem(string name, bool localOnly) {
			return this.context.GetItem(name, localOnly);
		}

		bool IDataContext.TryGetItem(string name, out IDataContextItem item) {
			return this.context.TryGetItem(name, out item);
		}

		bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item) {
			return this.context.TryGetItem(name, localOnly, out item);
		}

		ICollection<IDataContextItem> IDataContext.Collection {
			get { return this.context.Collection; }
		}

		bool IDataContext.IsDisposed {
			get { return this.context.IsDisposed; }
		}


		#region IEnumerable<IDataContextItem> Members

		IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator() {
			return ((IEnumerable<IDataContextItem>)this.context).GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Casts to the generic interface, so both enumerators yield the same items from the inner
		/// context.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator() {
			return ((IEnumerable<IDataContextItem>)this.context).GetEnumerator();
		}

		#endregion
	}
}
