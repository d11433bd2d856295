using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Diagnostics;
using CommonComponents.Shared.Properties;

namespace CommonComponents.Shared
{
    /// <summary/>
    [Serializable]
    [DebuggerDisplay(@"{this.Name} Count = {Count}")]
    [DebuggerTypeProxy(typeof(DataContextDebugView))]
    public sealed class DataContext :
        IDataContext
    {
        /// <summary>
        /// Required and never empty; the constructor rejects null or "" and the value is used in
        /// every disposed-state error message.
        /// </summary>
        string name;
        /// <summary>
        /// Never null. When no parent is given it holds the shared NullContext instance, so lookups
        /// can recurse upward without a null check and stop there with false.
        /// </summary>
        IDataContext parentContext;
        /// <summary>
        /// Only changes what ParentContext reports and what CreateChildContext(name) passes on.
        /// Contains and TryGetItem still search parentContext when this is true.
        /// </summary>
        bool hideParentContext;
        /// <summary>
        /// Set to null by Dispose. IsDisposed tests this field, so a null dictionary is the only
        /// record of disposal.
        /// </summary>
        Dictionary<string, DataContextItemContainer> dataDictionary;

        /// <summary>
        /// Builds the message for every InvalidOperationException thrown after Dispose. It includes
        /// the runtime type name and this context's name.
        /// </summary>
        string DataContextIsDisposedMessage()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                Resources.DC_DataContextIsDisposed,
                GetType().Name,
                name);
        }

        #region String Key Methods

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(IDataContextItem item)
        {
            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Keys are item.Name. Dictionary.Add throws ArgumentException on a duplicate name, so
            // an item can never silently replace another. A null Name throws
            // ArgumentNullException.
            dataDictionary.Add(item.Name, new DataContextItemContainer(item));
        }

        /// <summary>
        /// Removes an item from the current collection.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns><see langword="true"/> if the element is successfully removed; 
        /// otherwise, <see langword="false"/>.</returns>
        public bool Remove(IDataContextItem item)
        {
            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Removes by name only, so this also removes a different item that has the same name.
            // The removal applies only to this context, never to the parent.
            return dataDictionary.Remove(item.Name);
        }

        /// <summary>
        /// Removes an item (and its associated value)
        /// with the specified name from the current dictionary.
        /// </summary>
        /// <param name="name">The name of the item to remove.</param>
        /// <returns><see langword="true"/> if the item is successfully
        /// found and removed; otherwise, <see langword="false"/>. This method 
        /// returns false if name is not found in the System.Collections.Generic.Dictionary`2</returns>
        public bool Remove(string name)
        {
            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            // A null name throws ArgumentNullException from the dictionary. A missing name returns
            // false.
            return dataDictionary.Remove(name);
        }

        /// <summary/>
        public void Clear()
        {
            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            // Clears only the local items. Items in the parent context stay where they are.
            dataDictionary.Clear();
        }

        #region Contains Methods

        /// <summary>
        /// Equivalent to calling Contains(name, false).
        /// </summary>
        /// <param name="name">The key to locate in the collection.</param>
        /// <returns><see langword="true"/> if the collection contains an item 
        /// with the keyname value; otherwise, <see langword="false"/>.</returns>
        public bool Contains(string name)
        {
            return Contains(name, false);
        }

        /// <summary>
        /// Determines whether an item with the specified name is contained
        /// in the collection.
        /// </summary>
        /// <param name="name">The key to locate in the collection.</param>
        /// <param name="localOnly">In search should be used current collection only</param>
        /// <returns><see langword="true"/> if an item with the name is found; otherwise, false</returns>
        public bool Contains(string name, bool localOnly)
        {
            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // A local hit wins even when the parent also holds the name, so a child can shadow a
            // parent entry.
            if (dataDictionary.ContainsKey(name))
            {
                return true;
            }

            if (localOnly)
            {
                return false;
            }

            // Recurses up the chain. localOnly is false here, so the whole chain is searched until
            // NullContext returns false.
            return parentContext.Contains(name, localOnly);
        }

        /// <summary>
        /// Determines whether the <see cref="ICollection&lt;T&gt;"/> contains a specific element.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="ICollection&lt;T&gt;"/>.</param>
        /// <param name="localOnly">If <see langword="true"/> only the current data context will be checked.</param>
        /// <returns>true if item is found in the collection; otherwise, false.</returns>
        public bool Contains(IDataContextItem item, bool localOnly)
        {
            // The null check comes before the disposed check here, unlike the other members. A
            // null item throws ArgumentNullException even on a disposed context.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            DataContextItemContainer container;
            if (!this.dataDictionary.TryGetValue(item.Name, out container))
            {
                if (localOnly)
                {
                    return false;
                }
                // The search continues upward only when the name is absent locally. If the name
                // exists locally, the parents are never consulted.
                return this.parentContext.Contains(item, localOnly);
            }
            // A match needs the same instance, not just an equal name. If a local item of that
            // name is a different object, the result is false even when a parent holds this exact
            // item.
            return object.ReferenceEquals(container.Item, item);
        }

        #endregion

        /// <summary>
        /// Gets an item from a collection.
        /// </summary>
        /// <param name="name">The name of the item.</param>
        /// <returns>The item.</returns>
        /// <exception cref="ArgumentNullException">Value specified by the name parameter is null.</exception>
        /// <exception cref="KeyNotFoundException">The specified name does not exist in the collection.</exception>
        public IDataContextItem GetItem(string name)
        {
            return GetItem(name, false);
        }

        /// <summary>
        /// Gets an item from a collection.
        /// </summary>
        /// <param name="name">The name of the item.</param>
        /// <param name="localOnly">If <see langword="true"/> only the current data context will be checked.</param>
        /// <returns>The item.</returns>
        /// <exception cref="ArgumentNullException">Value specified by the name parameter is null.</exception>
        /// <exception cref="KeyNotFoundException">The specified name does not exist in the collection.</exception>
        public IDataContextItem GetItem(string name, bool localOnly)
        {
            IDataContextItem item;
            if (this.TryGetItem(name, localOnly, out item))
            {
                return item;
            }
            // Thrown for a miss after searching either the local context or the full chain. The
            // last format argument states which search mode was used.
            throw new KeyNotFoundException(string.Format(
                CultureInfo.CurrentCulture,
                Resources.DC_KeyNotFound,
                name,
                this.GetType().Name,
                this.name,
                localOnly ? Resources.DC_LocalSearch : Resources.DC_FullTreeSearch));
        }

        /// <summary>
        /// Gets an item from a collection.
        /// </summary>
        /// <param name="name">The name of the item.</param>
        /// <param name="item">The item or null.</param>
        /// <returns>true if the collection contains an item with the specified key. 
        /// Otherwise, false.</returns>
        public bool TryGetItem(string name, out IDataContextItem item)
        {
            return this.TryGetItem(name, false, out item);
        }

        /// <summary>
        /// Gets an item from a collection.
        /// </summary>
        /// <param name="name">The name of the item.</param>
        /// <param name="localOnly">If <see langword="true"/> only the current data context will be checked.</param>
        /// <param name="item">The item or null.</param>
        /// <returns>true if the collection contains an item with the specified key. 
        /// Otherwise, false.</returns>
        public bool TryGetItem(string name, bool localOnly, out IDataContextItem item)
        {
            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // The out value is reset before the lookup so it is null on every false return. That
            // includes a local-only miss.
            item = null;

            DataContextItemContainer container;
            if (this.dataDictionary.TryGetValue(name, out container))
            {
                item = container.Item;
                return true;
            }

            if (localOnly)
            {
                return false;
            }

            // Always passes localOnly as false to the parent, so one non-local call searches every
            // ancestor.
            return parentContext.TryGetItem(name, false, out item);
        }

        #endregion

        #region Ctor

        /// <summary>
        /// No bounds or null checks. The array must have Count free slots from arrayIndex, or
        /// IndexOutOfRangeException is thrown after part of the copy is written.
        /// </summary>
        internal void CopyTo(IDataContextItem[] array, int arrayIndex)
        {
            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            foreach (var item in this.dataDictionary.Values)
            {
                // Copies in dictionary enumeration order. Parent items are never copied.
                array[arrayIndex++] = item.Item;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContext"/> class.
        /// </summary>
        public DataContext()
            : this(Guid.NewGuid().ToString(), null, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContext"/> class
        /// with specified <see cref="IDataContext"/> as a <see cref="DataContext.ParentContext"/> property.
        /// </summary>
        /// <param name="parentContext">The parent data context.</param>
        public DataContext(IDataContext parentContext)
            : this(Guid.NewGuid().ToString(), parentContext, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContext"/> class
        /// that contains specified <see cref="string"/> as a name.
        /// </summary>
        /// <param name="name">The name of this collection.</param>
        public DataContext(string name)
            : this(name, null, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContext"/> class
        /// with a name and a parent context that is not hidden.
        /// </summary>
        public DataContext(string name, IDataContext parentContext)
            : this(name, parentContext, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContext"/> class
        /// that contains specified <see cref="string"/> as a name and 
        /// parent context is specified as parameter.
        /// </summary>
        /// <param name="name">The name of this collection.</param>
        /// <param name="parentContext">The parent data context.</param>
        /// <param name="hideParentContext">The flag indicated if the new context hides all parent contexts.</param>
        public DataContext(string name, IDataContext parentContext, bool hideParentContext)
        {
            // Throws ArgumentNullException for an empty string as well as for null.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            this.name = name;
            // Null is replaced by the NullContext instance so recursive lookups always have a
            // target.
            this.parentContext = parentContext ?? NullContext.NullContextInstance;
            this.hideParentContext = hideParentContext;
            dataDictionary = new Dictionary<string, DataContextItemContainer>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The name of the current data context.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Gets hide parent context
        /// </summary>
        public bool HideParentContext
        {
            get
            {
                return hideParentContext;
            }
        }

        /// <summary/>
        public IDataContext ParentContext
        {
            // Returns null in two cases: when the parent is hidden, and when the only parent is
            // the NullContext placeholder. Callers cannot tell these two cases apart.
            get
            {
                if (IsDisposed)
                {
                    throw new InvalidOperationException(DataContextIsDisposedMessage());
                }

                if (hideParentContext)
                {
                    return null;
                }

                // Compares by reference against the single shared NullContext instance.
                if (object.ReferenceEquals(this.parentContext, NullContext.NullContextInstance))
                {
                    return null;
                }

                return parentContext;
            }
        }

        #endregion

        #region ICollection<IDataContextItem> members

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        /// <value>The number of elements actually contained in the collection.</value>
        public int Count
        {
            get
            {
                if (IsDisposed)
                {
                    throw new InvalidOperationException(DataContextIsDisposedMessage());
                }

                // Counts local items only. Items in the parent contexts are not included.
                return dataDictionary.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ICollection&lt;T&gt;"/> is read-only.
        /// </summary>
        /// <value><see langword="true"/> if the <see cref="ICollection&lt;T&gt;"/> is read-only; otherwise, <see langword="false"/>.</value>
        public bool IsReadOnly
        {
            get
            {
                if (IsDisposed)
                {
                    throw new InvalidOperationException(DataContextIsDisposedMessage());
                }

                return false;
            }
        }

        /// <summary>
        /// Returns an <see cref="ICollection&lt;T&gt;"/> instance
        /// wrapping this DataContext instance.
        /// </summary>
        public ICollection<IDataContextItem> Collection
        {
            get
            {
                if (IsDisposed)
                {
                    throw new InvalidOperationException(DataContextIsDisposedMessage());
                }

                // Returns a new wrapper on each call. The wrapper holds a reference to this
                // context, so changes through it affect this context directly.
                return new CollectionPublicator(this);
            }
        }

        #endregion

        #region CreateChildContext Methods

        /// <summary>
        /// Equivalent to calling CreateChildContext(name, HideParentContext).
        /// </summary>
        /// <param name="name">The name of a new data context.</param>
        /// <returns>A new child <see cref="IDataContext"/> instance.</returns>
        public IDataContext CreateChildContext(string name)
        {
            // The child inherits this context's hide flag, so a hidden chain stays hidden in its
            // descendants.
            return CreateChildContext(name, hideParentContext);
        }

        /// <summary>
        /// Creates and returns a child context based on this context with default type.
        /// </summary>
        /// <param name="name">The name of a new data context.</param>
        /// <param name="hideParentContext">The flag indicated 
        /// if the new context hides all parent contexts.</param>
        /// <returns>A new child <see cref="IDataContext"/> instance.</returns>
        public IDataContext CreateChildContext(string name, bool hideParentContext)
        {
            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            // The child holds a reference to this context. If this context is disposed, later
            // lookups that reach it from the child throw InvalidOperationException.
            var newContext = new DataContext(name, this, hideParentContext);
            return newContext;
        }

        #endregion

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="IEnumerator&lt;T&gt;"/> that can be used to 
        /// iterate through the collection.</returns>
        IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator()
        {
            // This is an iterator, so the disposed check runs on the first MoveNext, not when
            // GetEnumerator is called. Adding or removing items during enumeration makes the
            // dictionary enumerator throw.
            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            foreach (var containerItem in dataDictionary.Values)
            {
                yield return containerItem.Item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            if (IsDisposed)
            {
                throw new InvalidOperationException(DataContextIsDisposedMessage());
            }

            foreach (var containerItem in dataDictionary.Values)
            {
                yield return containerItem.Item;
            }
        }

        /// <summary/>
        public void Dispose()
        {
            // Calling Dispose twice does nothing the second time. The parent is not disposed, and
            // the items themselves are only released from their containers, not disposed.
            if (dataDictionary != null)
            {
                foreach (DataContextItemContainer container in dataDictionary.Values)
                {
                    // The container is a struct and foreach yields a copy, so this nulls only the
                    // copy's field. The Clear call that follows is what actually drops the items.
                    container.Dispose();
                }
                dataDictionary.Clear();
                dataDictionary = null;
            }
        }

        /// <summary/>
        public bool IsDisposed
        {
            get
            {
                return (dataDictionary == null) ? true : false;
            }
        }

        #region Nested Class: DataContextItemContainer

        /// <summary>
        /// A struct wrapper around one item. The constructor rejects null, so Item is never null
        /// unless the value was default-constructed.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{this.Item.Value}[{{this.Item.GetType()}}]")]
        internal struct DataContextItemContainer : IDisposable
        {
            IDataContextItem item;

            public DataContextItemContainer(IDataContextItem item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("item");
                }

                this.item = item;
            }

            public IDataContextItem Item
            {
                get
                {
                    return item;
                }
            }

            public void Dispose()
            {
                item = null;
            }
        }

        #endregion

        #region Nested Class: Null Context

        /// <summary>
        /// Placeholder end of every parent chain. Lookup members answer "not found", and every
        /// other member throws NotImplementedException.
        /// </summary>
        [Serializable]
        private sealed class NullContext : IDataContext
        {
            /// <summary>
            /// A single shared instance. DataContext tests for it by reference, so no other
            /// instance should be created.
            /// </summary>
            public static readonly NullContext NullContextInstance = new NullContext();

            #region ICollection<string> Members

            /// <summary/>
            public string Name
            {
                get
                {
                    throw new NotImplementedException();
                }
            }


            /// <summary/>
            public bool HideParentContext
            {
                get
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary/>
            public IDataContext ParentContext
            {
                get
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary/>
            public IDataContext CreateChildContext(string name)
            {
                throw new NotImplementedException();
            }

            /// <summary/>
            public IDataContext CreateChildContext(string name, bool hideParentContext)
            {
                throw new NotImplementedException();
            }

            /// <summary/>
            public void Clear()
            {
                throw new NotImplementedException();
            }

            /// <summary/>
            public bool Remove(string name)
            {
                throw new NotImplementedException();
            }

            /// <summary/>
            public bool Contains(string name)
            {
                // Every Contains and TryGet overload reports a miss here. This is what ends the
                // upward recursion.
                return false;
            }

            /// <summary/>
            public bool Contains(string name, bool localOnly)
            {
                return false;
            }

            /// <summary>
            /// Determines whether the <see cref="ICollection&lt;T&gt;"/> contains a specific element.
            /// </summary>
            /// <param name="item">The object to locate in the <see cref="ICollection&lt;T&gt;"/>.</param>
            /// <param name="localOnly">If <see langword="true"/> only the current data context will be checked.</param>
            /// <returns>true if item is found in the collection; otherwise, false.</returns>
            public bool Contains(IDataContextItem item, bool localOnly)
            {
                return false;
            }

            /// <summary/>
            public IDataContextItem GetItem(string name)
            {
                throw new NotImplementedException();
            }

            /// <summary/>
            public IDataContextItem GetItem(string name, bool localOnly)
            {
                throw new NotImplementedException();
            }

            /// <summary/>
            public bool TryGetItem(string name, out IDataContextItem item)
            {
                item = null;
                return false;
            }

            /// <summary/>
            public bool TryGetItem(string name, bool localOnly, out IDataContextItem item)
            {
                item = null;
                return false;
            }

            #endregion

            #region ICollection<IDataContextItem> Members

            /// <summary/>
            public bool IsDisposed
            {
                get
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary/>
            public void Add(IDataContextItem item)
            {
                throw new NotImplementedException();
            }

            /// <summary/>
            public bool Contains(IDataContextItem item)
            {
                return false;
            }

            /// <summary/>
            public void CopyTo(IDataContextItem[] array, int arrayIndex)
            {
                throw new NotImplementedException();
            }

            /// <summary/>
            public int Count
            {
                get
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary/>
            public bool IsReadOnly
            {
                get
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary/>
            public bool Remove(IDataContextItem item)
            {
                throw new NotImplementedException();
            }

            /// <summary/>
            public IEnumerator<IDataContextItem> GetEnumerator()
            {
                throw new NotImplementedException();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                throw new NotImplementedException();
            }

            #endregion
            #region IDisposable Members

            /// <summary/>
            public void Dispose()
            {
                throw new NotImplementedException();
            }

            #endregion

            /// <summary/>
            public ICollection<IDataContextItem> Collection
            {
                get
                {
                    throw new NotImplementedException();
                }
            }
        }

        #endregion

        #region Nested Class: Collection Publicator

        /// <summary>
        /// A mini-util class to expose the members of a DataContext instance
        /// through the <see cref="ICollection&lt;T&gt;"/> interface.
        /// </summary>
        [Serializable]
        private sealed class CollectionPublicator : ICollection<IDataContextItem>
        {
            /// <summary>
            /// Delegates every call to this context, so the disposed checks of DataContext still
            /// apply.
            /// </summary>
            DataContext context;

            internal CollectionPublicator(DataContext context)
            {
                this.context = context;
            }

            #region ICollection<IDataContextItem>

            /// <summary>
            /// Exposed as a wrapper for DataContext.Add();
            /// adds an item to a collection.
            /// </summary>
            /// <param name="item">The item to add.</param>
            public void Add(IDataContextItem item)
            {
                this.context.Add(item);
            }

            /// <summary>
            /// Exposed as a wrapper for DataContext.Clear();
            /// removes all items from a collection.
            /// </summary>
            public void Clear()
            {
                this.context.Clear();
            }

            /// <summary>
            /// Exposed as a wrapper for DataContext.Contains(item, true);
            /// determines whether the collection contains a specific item.
            /// </summary>
            /// <param name="item">The object to locate in the <see cref="ICollection&lt;T&gt;"/>.</param>
            /// <returns>true if item is found in the collection; otherwise, false.</returns>
            public bool Contains(IDataContextItem item)
            {
                // Local only. This keeps ICollection.Contains consistent with Count and
                // enumeration, which also cover only local items.
                return this.context.Contains(item, true);
            }

            /// <summary>
            /// Exposed as a wrapper for DataContext.CopyTo();
            /// Copies the elements of the collection to an Array, starting at a particular Array index.
            /// </summary>
            /// <param name="array">The one-dimensional Array that is the destination of the elements copied from 
            /// collection. The Array must have zero-based indexing.</param>
            /// <param name="arrayIndex">A data context index in array at which copying begins.</param>
            public void CopyTo(IDataContextItem[] array, int arrayIndex)
            {
                this.context.CopyTo(array, arrayIndex);
            }

            /// <summary>
            /// Exposed as a wrapper for DataContext.Count;
            /// gets the number of elements actually contained in the collection.
            /// </summary>
            /// <value>The number of elements actually contained in the collection.</value>
            public int Count
            {
                get
                {
                    return this.context.Count;
                }
            }

            /// <summary>
            /// Exposed as a wrapper for DataContext.IsReadOnly;
            /// gets a value indicating whether the <see cref="ICollection&lt;T&gt;"/> is read-only.
            /// </summary>
            /// <value><see langword="true"/> if the <see cref="ICollection&lt;T&gt;"/> is read-only; otherwise, <see langword="false"/>.</value>
            public bool IsReadOnly
            {
                get
                {
                    return this.context.IsReadOnly;
                }
            }

            /// <summary>
            /// Exposed as a wrapper for DataContext.Remove();
            /// removes an element from a collection.
            /// </summary>
            /// <param name="item">The data remove.</param>
            /// <returns><see langword="true"/> if the element is successfully removed; 
            /// otherwise, <see langword="false"/>.</returns>
            public bool Remove(IDataContextItem item)
            {
                return this.context.Remove(item);
            }

            /// <summary>
            /// Returns an enumerator that iterates through the collection.
            /// </summary>
            /// <returns>A <see cref="IEnumerator&lt;T&gt;"/> that can be used to 
            /// iterate through the collection.</returns>
            public IEnumerator<IDataContextItem> GetEnumerator()
            {
                return ((IEnumerable<IDataContextItem>)context).GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<IDataContextItem>)context).GetEnumerator();
            }

            #endregion
        }
        #endregion
    }
}
