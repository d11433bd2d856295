/*
 * Keeps one provider collection per provider type and creates them on demand. The map is
 * copy-on-write. Readers use the current dictionary without locking. Writers take innerLock, copy
 * the dictionary, change the copy and publish it through SwapCollection. Get and Remove check once
 * without the lock and again under it, so two concurrent creators of the same type still end up
 * with a single collection.
 */
using System;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Provider容器的服务
    /// </summary>
    public sealed class ProviderService : IProviderService
    {
        private IBuilderService builderService;

        /// <summary>
        /// This dictionary is never changed once it is published. Every change replaces the whole
        /// reference instead.
        /// </summary>
        private Dictionary<Type, IProviderCollection> providerCollections
            = new Dictionary<Type, IProviderCollection>();
        /// <summary>
        /// Serializes only the writers. Readers never take it.
        /// </summary>
        private object innerLock = new object();

        /// <summary>
        /// 初始化<see cref="ProviderService"/>类的新实例
        /// </summary>
        public ProviderService(IBuilderService builderService)
        {
            this.builderService = builderService;
        }

        #region IProviderService Members

        /// <summary>
        /// 判断是否包含类型参数指定的的<see cref="IProviderCollection{TProvider}"/>
        /// </summary>
        /// <typeparam name="TProvider">提供者类型</typeparam>
        /// <returns></returns>
        public bool ContainsCollection<TProvider>()
        {
            return ContainsCollection(typeof(TProvider));
        }

        /// <summary>
        /// 判断是否包含类型参数指定的的<see cref="IProviderCollection"/>
        /// </summary>
        /// <param name="providerType">数据提供者类型</param>
        /// <returns></returns>
        public bool ContainsCollection(Type providerType)
        {
            return providerCollections.ContainsKey(providerType);
        }

        /// <summary>
        /// 获取一个指定类型参数的<see cref="IProviderCollection{TProvider}"/>
        /// </summary>
        /// <typeparam name="TProvider">数据提供者类型</typeparam>
        /// <param name="create">如果不存在是否自动创建该数据提供者集合</param>
        /// <returns></returns>
        public IProviderCollection<TProvider> GetCollection<TProvider>(bool create) 
            where TProvider : class
        {
            // The cast holds because the non-generic overload builds ProviderCollection<TProvider>
            // for typeof(TProvider).
            return (IProviderCollection<TProvider>)GetCollection(typeof(TProvider), create);
        }

        /// <summary>
        /// 获取一个指定类型参数的<see cref="IProviderCollection{TProvider}"/>
        /// </summary>
        /// <param name="providerType">数据提供者类型</param>
        /// <param name="create">如果不存在是否自动创建该集合</param>
        /// <returns></returns>
        public IProviderCollection GetCollection(Type providerType, bool create) 
        {
            IProviderCollection collection = null;
            // This is the fast path for an existing collection and takes no lock.
            if (providerCollections.TryGetValue(providerType, out collection))
                return collection;
            lock (innerLock)
            {
                // Another thread may have added the type between the first lookup and taking the
                // lock, so the check is repeated here. Without it, a second collection would be
                // created and the Add below would throw on the duplicate key.
                if (providerCollections.TryGetValue(providerType, out collection))
                    return collection;
                // With create set to false, a missing type is an error and not a null result.
                if (!create)
                    throw new ProviderCollectionDoesNotExistException();
                // Each collection is a ProviderCollection<T> closed over the provider type, and it
                // is constructed with the shared builderService as its only argument.
                Type genericType = typeof(ProviderCollection<>).MakeGenericType(providerType);
                collection = (IProviderCollection)
                    Activator.CreateInstance(genericType, builderService);
                // The new entry goes into a copy, so readers holding the old dictionary never see
                // it mid-change.
                Dictionary<Type, IProviderCollection> newProviderCollections
                    = CloneCollections();
                newProviderCollections.Add(providerType, collection);
                SwapCollection(newProviderCollections);
                return collection;
            }
        }

        /// <summary>
        /// 删除一个类型参数指定的<see cref="IProviderCollection{TProvider}"/>实例
        /// </summary>
        /// <typeparam name="TProvider">数据提供者类型</typeparam>
        /// <returns>如果删除成功返回<code>true</code>, 如果不包含指定类型参数指定的
        /// <see cref="IProviderCollection{TProvider}"/>实例则返回<code>false</code></returns>
        public bool RemoveCollection<TProvider>()
        {
            return RemoveCollection(typeof(TProvider));
        }

        /// <summary>
        /// 删除一个类型参数指定的<see cref="IProviderCollection"/>实例
        /// </summary>
        /// <param name="providerType">数据提供者类型</param>
        public bool RemoveCollection(Type providerType)
        {
            IProviderCollection collection = null;
            // Returns false without locking when the type is absent from the current snapshot.
            if (!providerCollections.TryGetValue(providerType, out collection))
                return false;
            lock (innerLock)
            {
                // This is re-checked under the lock. The found collection is then marked removed
                // through IRemovable before a map without it is published.
                if (!providerCollections.TryGetValue(providerType, out collection))
                    return false;
                ((IRemovable)collection).SetRemoved();
                Dictionary<Type, IProviderCollection> newCollection
                    = CloneCollections();
                // This is always true here, since the key was just found under the lock and
                // writers are serialized.
                bool result = newCollection.Remove(providerType);
                SwapCollection(newCollection);
                return result;
            }
        }
        #endregion

        private Dictionary<Type, IProviderCollection> CloneCollections()
        {
            return new Dictionary<Type, IProviderCollection>
                (providerCollections);
        }

        private void SwapCollection(Dictionary<Type, IProviderCollection> newCollection)
        {
            providerCollections = newCollection;
            // The full fence keeps the new dictionary reference from being reordered with the
            // memory operations that follow the assignment.
            System.Threading.Thread.MemoryBarrier();
        }
    }
}
