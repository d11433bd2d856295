/*
 * Stands at the end of a chain of containers, where there is no parent. Every lookup reports
 * nothing found, Acquire returns null rather than making a list, and Add is refused. Remove and
 * Clear are accepted and do nothing, because there is never anything to remove.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
    /// <summary>
    /// The empty end of a chain of policy containers: it holds nothing and refuses changes.
    /// </summary>
    [Serializable]
    public sealed class NullPolicyContainer : IPolicyContainerBase
    {
        public IPolicyList Acquire(Type policyInterface)
        {
            return null;
        }

        public void Add(IPolicyList list)
        {
            throw new NotSupportedException();
        }

        public void Remove(Type policyInterface)
        {
        }

        public bool Contains(Type policyInterface)
        {
            return false;
        }

        public bool Contains(Type policyInterface, bool localOnly)
        {
            return false;
        }

        /// <summary>
        /// Unlike TryGet, which reports false, Get always throws KeyNotFoundException naming the
        /// requested type.
        /// </summary>
        public IPolicyList Get(Type policyInterface)
        {
            throw new KeyNotFoundException(policyInterface.FullName);
        }

        public bool TryGet(Type policyInterface, out IPolicyList list)
        {
            list = null;
            return false;
        }

        public void Clear()
        {
        }

        public int Count
        {
            get { return 0; }
        }

        /// <summary>
        /// Yields no pairs, matching a Count of zero.
        /// </summary>
        public IEnumerator<KeyValuePair<Type, IPolicyList>> GetEnumerator()
        {
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
