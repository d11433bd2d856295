// Stand-in for Enterprise Library 3.x Caching (Microsoft.Practices.EnterpriseLibrary.Caching): named in-memory cache
// managers, one per name in an AppDomain. An item leaves the cache when one of its expirations says so; its refresh
// action is then told.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public enum CacheItemPriority
    {
        None,
        Low,
        Normal,
        High,
        NotRemovable
    }

    public enum CacheItemRemovedReason
    {
        Expired,
        Removed
    }

    public interface ICacheItemExpiration
    {
        bool HasExpired();

        /// <summary>Called each time the item is read.</summary>
        void Notify();
    }

    public interface ICacheItemRefreshAction
    {
        void Refresh(string removedKey, object expiredValue, CacheItemRemovedReason removalReason);
    }

    public static class CacheFactory
    {
        private static readonly Dictionary<string, CacheManager> managers = new Dictionary<string, CacheManager>();

        /// <summary>
        /// Any name gets a new, empty manager in this stub, unlike Enterprise Library, which builds
        /// managers from configuration and fails for a name that is not configured.
        /// </summary>
        public static CacheManager GetCacheManager(string cacheManagerName)
        {
            lock (managers)
            {
                CacheManager manager;
                if (!managers.TryGetValue(cacheManagerName, out manager))
                    managers.Add(cacheManagerName, manager = new CacheManager());
                return manager;
            }
        }
    }

    public class CacheManager
    {
        private readonly Dictionary<string, Item> items = new Dictionary<string, Item>();

        internal CacheManager()
        {
        }

        /// <summary>Adds or replaces the item; a replaced item's refresh action is told it was removed.</summary>
        public void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
        {
            // This stub ignores scavengingPriority and never scavenges, unlike Enterprise Library,
            // which removes lower-priority items once the cache grows past its configured maximum.
            if (key == null)
                throw new ArgumentNullException("key");
            Item old;
            lock (items)
            {
                items.TryGetValue(key, out old);
                items[key] = new Item(value, refreshAction, expirations ?? new ICacheItemExpiration[0]);
            }
            if (old != null && old.RefreshAction != null)
                old.RefreshAction.Refresh(key, old.Value, CacheItemRemovedReason.Removed);
        }

        public bool Contains(string key)
        {
            return Find(key, false) != null;
        }

        public object GetData(string key)
        {
            Item item = Find(key, true);
            return item == null ? null : item.Value;
        }

        /// <summary>
        /// Here an expired item leaves only when it is looked up, unlike Enterprise Library, which
        /// also removes expired items on a background polling timer.
        /// </summary>
        private Item Find(string key, bool read)
        {
            Item item;
            lock (items)
            {
                if (!items.TryGetValue(key, out item))
                    return null;
                if (!Array.Exists(item.Expirations, e => e.HasExpired()))
                {
                    if (read)
                        Array.ForEach(item.Expirations, e => e.Notify());
                    return item;
                }
                items.Remove(key);
            }
            if (item.RefreshAction != null)
                item.RefreshAction.Refresh(key, item.Value, CacheItemRemovedReason.Expired);
            return null;
        }

        private sealed class Item
        {
            public Item(object value, ICacheItemRefreshAction refreshAction, ICacheItemExpiration[] expirations)
            {
                Value = value;
                RefreshAction = refreshAction;
                Expirations = expirations;
            }

            public object Value { get; private set; }
            public ICacheItemRefreshAction RefreshAction { get; private set; }
            public ICacheItemExpiration[] Expirations { get; private set; }
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Expirations
{
    /// <summary>Expires once the given time has passed since the item was added.</summary>
    public class AbsoluteTime : ICacheItemExpiration
    {
        private readonly DateTime expires;

        public AbsoluteTime(TimeSpan timeFromNow)
        {
            expires = DateTime.UtcNow + timeFromNow;
        }

        public bool HasExpired()
        {
            return DateTime.UtcNow >= expires;
        }

        public void Notify()
        {
        }
    }

    /// <summary>Expires once the given time has passed since the item was added or last read.</summary>
    public class SlidingTime : ICacheItemExpiration
    {
        private readonly TimeSpan itemSlidingExpiration;
        private DateTime lastUsed = DateTime.UtcNow;

        public SlidingTime(TimeSpan slidingExpiration)
        {
            itemSlidingExpiration = slidingExpiration;
        }

        public bool HasExpired()
        {
            return DateTime.UtcNow >= lastUsed + itemSlidingExpiration;
        }

        public void Notify()
        {
            lastUsed = DateTime.UtcNow;
        }
    }
}
