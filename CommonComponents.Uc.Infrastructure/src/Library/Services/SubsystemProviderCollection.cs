/*
 * Keeps real subsystem providers in two indexes, one keyed by the provider's instance name and one
 * by its private id, both filled together by Add. Lookups by either key return the wrapping info
 * or its provider. SubsystemManagerService reads Ids and Infos after building the collection.
 */
namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    using System;
    using System.Collections.Generic;
    using CommonComponents.Uc.Infrastructure.Interface.Contexts;
    using CommonComponents.Uc.Infrastructure.Interface.Providers;
    
    /// <summary>
    /// Коллекция провайдеров подсистем.
    /// </summary>
    class SubsystemProviderCollection
    {
        /// <summary>
        /// Ключ - <see cref="ISubsystemInstanceInfo.Name"/>
        /// </summary>
        Dictionary<string, PrivateSubsystemInstanceInfo> providersByName = new Dictionary<string, PrivateSubsystemInstanceInfo>();
        /// <summary>
        /// Ключ - <see cref="ISubsystemInstanceInfo.Id"/>
        /// </summary>
        Dictionary<Guid, PrivateSubsystemInstanceInfo> providersById = new Dictionary<Guid, PrivateSubsystemInstanceInfo>();

        internal void Add(ISubsystemInstanceProvider provider)
        {
            // Each provider is wrapped in a real-subsystem info. The name key comes from the
            // provider's InstanceInfo, while the id key is the wrapper's PrivateId.
            PrivateSubsystemInstanceInfo info = new PrivateRealSubsystemInstanceInfo(provider);
            // Indexer assignment replaces an entry with the same key instead of throwing, so a
            // repeated name keeps only the latest info in this index.
            providersByName[provider.InstanceInfo.Name] = info;
            providersById[info.PrivateId] = info;
        }

        internal bool TryGet(string name, out ISubsystemInstanceProvider provider)
        {
            PrivateSubsystemInstanceInfo info;
            if (providersByName.TryGetValue(name, out info))
            {
                provider = info.Provider;
                return true;
            }
            provider = null;
            return false;
        }

        internal ISubsystemInstanceProvider Get(string name)
        {
            // Unlike TryGet, an unknown key here throws KeyNotFoundException from the dictionary
            // indexer.
            return providersByName[name].Provider;
        }

        internal ISubsystemInstanceProvider Get(Guid id)
        {
            return providersById[id].Provider;
        }

        internal PrivateSubsystemInstanceInfo GetInfo(string name)
        {
            return providersByName[name];
        }

        internal PrivateSubsystemInstanceInfo GetInfo(Guid id)
        {
            return providersById[id];
        }

        internal IEnumerable<Guid> Ids
        {
            get { return providersById.Keys; }
        }

        internal IEnumerable<string> Names
        {
            get { return providersByName.Keys; }
        }

        /// <summary>
        /// Reads the name index, so it yields one info per distinct name.
        /// </summary>
        internal IEnumerable<PrivateSubsystemInstanceInfo> Infos
        {
            get { return providersByName.Values; }
        }
    }
}
