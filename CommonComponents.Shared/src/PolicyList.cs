using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using CommonComponents.Shared.Properties;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Represents a collection of types that implement a policy.
    /// </summary>
    /// <typeparam name="TPolicyInterface">The type that gathers the policies in the collection.</typeparam>
    [Serializable]
    public sealed class PolicyList<TPolicyInterface> :
        IPolicyList<TPolicyInterface>
        where TPolicyInterface : IPolicy
    {
        readonly IPolicyContainerBase innerContainer;

        /// <summary>
        /// Initializes a new instance of
        /// <see cref="PolicyList&lt;TPolicyInterface&gt;"/>.
        /// </summary>
        public PolicyList()
            : this(null)
        {
        }

        readonly Object lockObject = new object();

        /// <summary>
        /// Copy-on-write. Writers build a new dictionary under the lock and swap it in, so readers
        /// use whichever snapshot they read without locking and never see a dictionary being
        /// changed.
        /// </summary>
        Dictionary<object, TPolicyInterface> policies = new Dictionary<object, TPolicyInterface>();

        /// <summary>
        /// Initializes a new instance of
        /// <see cref="PolicyList&lt;TPolicyInterface&gt;"/>.
        /// </summary>
        /// <param name="innerPolicyContainer">
        /// The <see cref="IPolicyContainerBase"/> that will be searched if not found
        /// in this collection of policies.
        /// </param>
        public PolicyList(IPolicyContainerBase innerPolicyContainer)
        {
            // With no inner container, a NullPolicyContainer takes its place, so fallback lookups
            // need no null check.
            this.innerContainer = innerPolicyContainer ?? new NullPolicyContainer();
        }

        #region IPolicyList & IReadablePolicyList Members

        /// <summary>
        /// For documentation see <see cref="IPolicyList.Add(object, IPolicy)"/>
        /// </summary>
        public void Add(object key, IPolicy item)
        {
            // The cast throws InvalidCastException when the item does not implement
            // TPolicyInterface.
            this.Add(key, (TPolicyInterface)item);
        }

        /// <summary>
        /// For documentation see <see cref="IPolicyList.Set(object, IPolicy)"/>
        /// </summary>
        public void Set(object key, IPolicy item)
        {
            this.Set(key, (TPolicyInterface)item);
        }

        /// <summary>
        /// For documentation see <see cref="IReadablePolicyList.TryGet(object, out IPolicy)"/>
        /// </summary>
        public bool TryGet(object key, out IPolicy item)
        {
            return this.TryGet(key, out item, false);
        }

        /// <summary>
        /// For documentation see <see cref="IReadablePolicyList.TryGet(object, out IPolicy, bool)"/>
        /// </summary>
        public bool TryGet(object key, out IPolicy item, bool localOnly)
        {
            TPolicyInterface policy;
            bool success = this.TryGet(key, out policy, localOnly);

            // A null IPolicy is returned on failure, rather than the default value from the typed
            // overload.
            item = success ? (IPolicy)policy : null;

            return success;
        }

        #endregion

        #region IPolicyList<TPolicyInterface> Members

        /// <summary>
        /// For documentation see <see cref="IPolicyList{TPolicyInterface}.Add(object, TPolicyInterface)"/>
        /// </summary>
        public void Add(object key, TPolicyInterface item)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            lock (lockObject)
            {
                Dictionary<object, TPolicyInterface> newPolicies = this.ClonePolicies();

                // Throws ArgumentException for a duplicate key. The exception occurs before the
                // swap, so the list is left unchanged.
                newPolicies.Add(key, item);

                this.SwapPolicies(newPolicies);
            }
        }

        /// <summary>
        /// For documentation see <see cref="IPolicyList{TPolicyInterface}.Set(object, TPolicyInterface)"/>
        /// </summary>
        public void Set(object key, TPolicyInterface item)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            lock (lockObject)
            {
                Dictionary<object, TPolicyInterface> newPolicies = this.ClonePolicies();

                // Adds the key or replaces its current entry. The inner container is never
                // changed.
                newPolicies[key] = item;

                this.SwapPolicies(newPolicies);
            }
        }

        #endregion

        #region IReadablePolicyList<TPolicyInterface> Members

        /// <summary>
        /// For documentation see <see cref="IReadablePolicyList{TPolicyInterface}.Count"/>
        /// </summary>
        public int Count
        {
            // Counts local policies only. Policies in the inner container are not included.
            get { return this.policies.Count; }
        }

        /// <summary>
        /// For documentation see <see cref="IReadablePolicyList{TPolicyInterface}.Contains(object)"/>
        /// </summary>
        public bool Contains(object key)
        {
            return this.Contains(key, false);
        }

        /// <summary>
        /// For documentation see <see cref="IReadablePolicyList{TPolicyInterface}.Contains(object, bool)"/>
        /// </summary>
        public bool Contains(object key, bool localOnly)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            // A local hit skips the inner container. With localOnly false, a miss checks the inner
            // container's list for this interface type.
            return this.policies.ContainsKey(key) ||
                (!localOnly && this.InnerContainerContains(key));
        }

        /// <summary>
        /// For documentation see <see cref="IReadablePolicyList{TPolicyInterface}.Get(object, bool)"/>
        /// </summary>
        public TPolicyInterface Get(object key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            return Get(key, false);
        }

        /// <summary>
        /// For documentation see <see cref="IReadablePolicyList{TPolicyInterface}.Get(object, bool)"/>
        /// </summary>
        public TPolicyInterface Get(object key, bool localOnly)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            TPolicyInterface policy;
            if (TryGet(key, out policy, localOnly))
            {
                return policy;
            }

            throw new KeyNotFoundException();
        }

        /// <summary>
        /// For documentation see <see cref="IReadablePolicyList{TPolicyInterface}.TryGet(object, out TPolicyInterface)"/>
        /// </summary>
        public bool TryGet(object key, out TPolicyInterface item)
        {
            return this.TryGet(key, out item, false);
        }

        /// <summary>
        /// For documentation see <see cref="IReadablePolicyList{TPolicyInterface}.TryGet(object, out TPolicyInterface, bool)"/>
        /// </summary>
        public bool TryGet(object key, out TPolicyInterface item, bool localOnly)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            // TryGetValue sets the out value anyway. This line only makes the default explicit
            // before the lookup.
            item = default(TPolicyInterface);

            // Reads one snapshot of the policies field. A concurrent swap doesn't affect this
            // lookup.
            if (policies.TryGetValue(key, out item))
            {
                return true;
            }

            if (localOnly)
            {
                return false;
            }

            return this.InnerContainerTryGet(key, out item);
        }

        #endregion

        #region IPolicyList Members

        /// <summary>
        /// For documentation see <see cref="IPolicyList.Remove(object)"/>
        /// </summary>
        public void Remove(object key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            lock (lockObject)
            {
                Dictionary<object, TPolicyInterface> newPolicies = this.ClonePolicies();

                newPolicies.Remove(key);

                this.SwapPolicies(newPolicies);
            }
        }

        /// <summary>
        /// For documentation see <see cref="IPolicyList.Clear()"/>
        /// </summary>
        public void Clear()
        {
            lock (lockObject)
            {
                this.SwapPolicies(new Dictionary<object, TPolicyInterface>());
            }
        }

        #endregion

        /// <summary>
        /// For documentation see <see cref="IReadablePolicyList.PolicyInterfaceType"/>
        /// </summary>
        public Type PolicyInterfaceType
        {
            get
            {
                return typeof(TPolicyInterface);
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the policies of this list.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Enumerates the snapshot current at this call. Later writes go to a new dictionary
            // and don't invalidate this enumerator.
            return this.policies.GetEnumerator();
        }

        #region IEnumerable Members

        IEnumerator<KeyValuePair<object, TPolicyInterface>> IEnumerable<KeyValuePair<object, TPolicyInterface>>.GetEnumerator()
        {
            return this.policies.GetEnumerator();
        }

        #endregion

        bool InnerContainerContains(object key)
        {
            IPolicyList policyList;
            if (!TryGetInnerContainerPolicyList(out policyList))
            {
                return false;
            }
            // Uses the inner list's own Contains, so the search may continue into that list's
            // fallbacks.
            return policyList.Contains(key);
        }

        bool InnerContainerTryGet(object key, out TPolicyInterface item)
        {
            item = default(TPolicyInterface);

            IPolicyList policyList;
            if (!this.TryGetInnerContainerPolicyList(out policyList))
            {
                return false;
            }

            IPolicy innerPolicy;
            bool success = policyList.TryGet(key, out innerPolicy);
            if (!success)
            {
                return false;
            }

            // Throws InvalidCastException if the inner list holds a policy that does not implement
            // TPolicyInterface.
            item = (TPolicyInterface)innerPolicy;
            return true;
        }

        bool TryGetInnerContainerPolicyList(out IPolicyList policyList)
        {
            // Looks up the inner list for this same policy interface type. A null result means the
            // inner container has none.
            policyList = this.innerContainer.Acquire(this.PolicyInterfaceType);
            return !object.ReferenceEquals(policyList, null);
        }

        Dictionary<object, TPolicyInterface> ClonePolicies()
        {
            return new Dictionary<object, TPolicyInterface>(this.policies);
        }

        void SwapPolicies(Dictionary<object, TPolicyInterface> newPolicies)
        {
            this.policies = newPolicies;
            // The barrier publishes the fully built dictionary before other threads read the field
            // without a lock.
            Thread.MemoryBarrier();
        }

        #region IPolicyList<TPolicyInterface> Members

        IPolicy IReadablePolicyList.Get(object key)
        {
            return Get(key, false);
        }

        IPolicy IReadablePolicyList.Get(object key, bool localOnly)
        {
            return Get(key, localOnly);
        }

        #endregion
    }
}
