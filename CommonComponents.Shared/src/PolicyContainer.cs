/*
 * Keeps one policy list per policy interface type behind a lock and chains to an optional parent
 * container. Acquire makes a list on first use and hands that list the parent, and Add stores a
 * ready list. Lookups check the local dictionary first and then, unless told to stay local, ask
 * the parent, which repeats the same step up the chain. Remove, Clear and Count touch only this
 * container's own lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Policy lists keyed by policy interface type. A list made here falls back to the list of the
    /// same type in the parent container, so a child container sees the policies of its parents.
    /// </summary>
    [Serializable]
    public class PolicyContainer : IPolicyContainer
    {
        /// <summary>
        /// May be null for a root container; then lookups stop at the local lists.
        /// </summary>
        private readonly IPolicyContainer parent;
        private readonly Dictionary<Type, IPolicyList> lists = new Dictionary<Type, IPolicyList>();

        public PolicyContainer()
            : this(null)
        {
        }

        public PolicyContainer(IPolicyContainer parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Returns the existing local list for the type if there is one, so repeated calls give the
        /// same instance. Otherwise it builds a PolicyList closed over the interface type, passing
        /// the parent as its constructor argument, and stores it. A list held only by the parent is
        /// not returned here; a new local one is made instead.
        /// </summary>
        public IPolicyList Acquire(Type policyInterface)
        {
            if (policyInterface == null)
                throw new ArgumentNullException("policyInterface");
            lock (lists)
            {
                IPolicyList list;
                if (!lists.TryGetValue(policyInterface, out list))
                {
                    list = (IPolicyList)Activator.CreateInstance(
                        typeof(PolicyList<>).MakeGenericType(policyInterface), (IPolicyContainerBase)parent);
                    lists.Add(policyInterface, list);
                }
                return list;
            }
        }

        public IPolicyList<TPolicyInterface> Acquire<TPolicyInterface>() where TPolicyInterface : IPolicy
        {
            return (IPolicyList<TPolicyInterface>)Acquire(typeof(TPolicyInterface));
        }

        /// <summary>
        /// The key is the list's own PolicyInterfaceType; a second list for a type already held
        /// locally makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public void Add(IPolicyList list)
        {
            if (list == null)
                throw new ArgumentNullException("list");
            lock (lists)
            {
                lists.Add(list.PolicyInterfaceType, list);
            }
        }

        public void Add<TPolicyInterface>(IPolicyList<TPolicyInterface> list) where TPolicyInterface : IPolicy
        {
            Add((IPolicyList)list);
        }

        public void Remove(Type policyInterface)
        {
            lock (lists)
            {
                lists.Remove(policyInterface);
            }
        }

        public void Remove<TPolicyInterface>()
        {
            Remove(typeof(TPolicyInterface));
        }

        /// <summary>
        /// Searches the parent chain too; pass localOnly true to check only this container.
        /// </summary>
        public bool Contains(Type policyInterface)
        {
            return Contains(policyInterface, false);
        }

        public bool Contains(Type policyInterface, bool localOnly)
        {
            IPolicyList list;
            return TryGet(policyInterface, out list, localOnly);
        }

        public bool Contains<TPolicyInterface>() where TPolicyInterface : IPolicy
        {
            return Contains(typeof(TPolicyInterface), false);
        }

        public bool Contains<TPolicyInterface>(bool localOnly) where TPolicyInterface : IPolicy
        {
            return Contains(typeof(TPolicyInterface), localOnly);
        }

        public IPolicyList Get(Type policyInterface)
        {
            IPolicyList list;
            if (!TryGet(policyInterface, out list))
                throw new KeyNotFoundException(policyInterface.FullName);
            return list;
        }

        public IPolicyList<TPolicyInterface> Get<TPolicyInterface>() where TPolicyInterface : IPolicy
        {
            return (IPolicyList<TPolicyInterface>)Get(typeof(TPolicyInterface));
        }

        public bool TryGet(Type policyInterface, out IPolicyList list)
        {
            return TryGet(policyInterface, out list, false);
        }

        /// <summary>
        /// A null result casts to a null list, so a miss gives false and null without throwing.
        /// </summary>
        public bool TryGet<TPolicyInterface>(out IPolicyList<TPolicyInterface> list) where TPolicyInterface : IPolicy
        {
            IPolicyList found;
            bool result = TryGet(typeof(TPolicyInterface), out found);
            list = (IPolicyList<TPolicyInterface>)found;
            return result;
        }

        /// <summary>
        /// The lock covers only the local lookup; the parent is asked after it is released, so no
        /// lock of this container is held while the chain is walked. Example: a child without the
        /// type whose parent holds it returns true with the parent's list, unless localOnly is set.
        /// </summary>
        private bool TryGet(Type policyInterface, out IPolicyList list, bool localOnly)
        {
            if (policyInterface == null)
                throw new ArgumentNullException("policyInterface");
            lock (lists)
            {
                if (lists.TryGetValue(policyInterface, out list))
                    return true;
            }
            if (localOnly || parent == null)
                return false;
            return parent.TryGet(policyInterface, out list);
        }

        public void Clear()
        {
            lock (lists)
            {
                lists.Clear();
            }
        }

        public int Count
        {
            get { return lists.Count; }
        }

        /// <summary>
        /// Returns an enumerator over a copy taken under the lock, so callers can enumerate while
        /// lists are added or removed; the parents' lists are not included.
        /// </summary>
        public IEnumerator<KeyValuePair<Type, IPolicyList>> GetEnumerator()
        {
            lock (lists)
            {
                return new List<KeyValuePair<Type, IPolicyList>>(lists).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
