/*
 * Keeps named providers of one contract, each inside a container that builds its provider through
 * a stored factory at the first request. The Add and AddOnDemand overloads differ only in the
 * factory they wrap: a ready instance, a type resolved by the builder service now or later, or a
 * caller's handler with or without data. All of them go through AddContainer, which checks the
 * contract and the writable state under the lock object and raises the version. Lookups copy what
 * they need under the lock and then ask the container for its provider outside it, so a factory
 * that runs long does not hold the collection's lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Named providers of one contract. A provider is held by a container that makes it at the
    /// first request when it was added on demand; the default key names the provider that
    /// GetDefault returns. Every change raises <see cref="Version"/>; after SetIsReadOnly or
    /// removal from the provider service changes throw InvalidOperationException.
    /// </summary>
    public sealed class ProviderCollection<TProvider> : IProviderCollection<TProvider>, IRemovable
        where TProvider : class
    {
        /// <summary>
        /// Used only by the type-based AddNew and AddOnDemand overloads.
        /// </summary>
        private readonly IBuilderService builderService;
        private readonly Dictionary<string, IProviderContainer> containers = new Dictionary<string, IProviderContainer>();
        private readonly object lockObject = new object();
        private string defaultKey;
        /// <summary>
        /// Raised by each successful change, so a caller can compare two readings to see whether
        /// anything changed in between.
        /// </summary>
        private long version;
        /// <summary>
        /// Both flags are only ever set and never cleared, so a read-only or removed collection
        /// stays that way.
        /// </summary>
        private bool isReadOnly;
        private bool isRemoved;

        public ProviderCollection(IBuilderService builderService)
        {
            this.builderService = builderService;
        }

        public Type ProviderType
        {
            get { return typeof(TProvider); }
        }

        public int Count
        {
            get { return containers.Count; }
        }

        public long Version
        {
            get { return version; }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
        }

        public bool IsRemoved
        {
            get { return isRemoved; }
        }

        /// <summary>
        /// Exposed so callers can hold the same lock the collection uses for its changes.
        /// </summary>
        public object LockObject
        {
            get { return lockObject; }
        }

        void IRemovable.SetRemoved()
        {
            isRemoved = true;
        }

        public void SetIsReadOnly()
        {
            isReadOnly = true;
        }

        #region Adding and removing

        /// <summary>
        /// The container's RegisterAsType must be assignable to TProvider, else ArgumentException.
        /// The key is the container's ProviderId; a duplicate key makes Dictionary.Add throw and
        /// leaves the version unchanged.
        /// </summary>
        public void AddContainer(IProviderContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");
            if (!typeof(TProvider).IsAssignableFrom(container.RegisterAsType))
                throw new ArgumentException("container");
            lock (lockObject)
            {
                GuardWritable();
                containers.Add(container.ProviderId, container);
                version++;
            }
        }

        public void AddContainer(IProviderContainer<TProvider> container)
        {
            AddContainer((IProviderContainer)container);
        }

        public void Add(string key, object provider)
        {
            Add(key, (TProvider)provider);
        }

        /// <summary>
        /// The ready instance is wrapped in a factory that always returns it, with its runtime type
        /// recorded as the provider type. A null or empty key is refused by the container's
        /// constructor.
        /// </summary>
        public void Add(string key, TProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            AddContainer(new Container(key, provider.GetType(), () => provider));
        }

        /// <summary>
        /// The provider is built now by the builder service.
        /// </summary>
        public void AddNew(string key, Type providerType)
        {
            // The object from Resolve is cast to TProvider in Add(string, object), so a type that
            // does not implement the contract fails with InvalidCastException before anything is
            // stored.
            Add(key, builderService.Resolve(providerType));
        }

        public void AddNew<TProviderType>(string key)
        {
            AddNew(key, typeof(TProviderType));
        }

        /// <summary>
        /// The provider is built by the builder service at the first request.
        /// </summary>
        public void AddOnDemand(string key, Type providerType)
        {
            if (providerType == null)
                throw new ArgumentNullException("providerType");
            // The recorded provider type is the requested type, but Resolve runs only inside the
            // factory, so a type that cannot be built fails at the first lookup, not here.
            AddContainer(new Container(key, providerType, () => builderService.Resolve(providerType)));
        }

        public void AddOnDemand<TProviderType>(string key)
        {
            AddOnDemand(key, typeof(TProviderType));
        }

        public void AddOnDemand(string key, FactoryHandler factoryHandler)
        {
            if (factoryHandler == null)
                throw new ArgumentNullException("factoryHandler");
            // Handler-based containers record TProvider itself as the provider type, as the
            // concrete type is not known until the handler runs.
            AddContainer(new Container(key, typeof(TProvider), () => factoryHandler()));
        }

        public void AddOnDemand(string key, FactoryHandler<TProvider> factoryHandler)
        {
            if (factoryHandler == null)
                throw new ArgumentNullException("factoryHandler");
            AddContainer(new Container(key, typeof(TProvider), () => factoryHandler()));
        }

        public void AddOnDemand(string key, ParameterizedFactoryHandler factoryHandler, object data)
        {
            if (factoryHandler == null)
                throw new ArgumentNullException("factoryHandler");
            AddContainer(new Container(key, typeof(TProvider), () => factoryHandler(data)));
        }

        public void AddOnDemand<TData>(string key, ParameterizedFactoryHandler<TProvider, TData> factoryHandler, TData data)
        {
            if (factoryHandler == null)
                throw new ArgumentNullException("factoryHandler");
            // The factory object is built once here; the container's delegate passes the key to
            // its CreateInstance on the first request.
            IProviderFactory factory = new ParameterizedHandlerBaseProviderFactory<TProvider, TData>(factoryHandler, data);
            AddContainer(new Container(key, typeof(TProvider), () => factory.CreateInstance(key)));
        }

        /// <summary>
        /// Removing the default provider clears the default key.
        /// </summary>
        public void Remove(string key)
        {
            lock (lockObject)
            {
                GuardWritable();
                // An unknown key changes nothing: there is no version raise and no exception,
                // apart from the writable check before it.
                if (containers.Remove(key))
                {
                    if (key == defaultKey)
                        defaultKey = null;
                    version++;
                }
            }
        }

        public void Clear()
        {
            lock (lockObject)
            {
                GuardWritable();
                containers.Clear();
                defaultKey = null;
                version++;
            }
        }

        /// <summary>
        /// Guards every change; it runs inside the lock, so the check and the change that follows
        /// it see the same state.
        /// </summary>
        private void GuardWritable()
        {
            if (isReadOnly || isRemoved)
                throw new InvalidOperationException();
        }

        #endregion

        #region Lookup

        public bool Contains(string key)
        {
            return containers.ContainsKey(key);
        }

        /// <summary>
        /// Returns a copy so callers can enumerate while keys are added or removed.
        /// </summary>
        public ICollection<string> GetKeys()
        {
            lock (lockObject)
            {
                return new List<string>(containers.Keys);
            }
        }

        /// <summary>
        /// Gets the container under the lock, then asks it for the provider outside the lock. A
        /// null key returns false rather than letting the dictionary throw, and a disabled
        /// container also gives false.
        /// </summary>
        public bool TryGet(string key, out TProvider provider)
        {
            provider = null;
            IProviderContainer container;
            lock (lockObject)
            {
                if (key == null || !containers.TryGetValue(key, out container))
                    return false;
            }
            object found;
            if (!container.TryGetProvider(out found))
                return false;
            provider = (TProvider)found;
            return true;
        }

        bool IProviderCollection.TryGet(string key, out object provider)
        {
            TProvider found;
            bool result = TryGet(key, out found);
            provider = found;
            return result;
        }

        public TProvider Get(string key)
        {
            TProvider provider;
            if (!TryGet(key, out provider))
                throw new KeyNotFoundException(key);
            return provider;
        }

        object IProviderCollection.Get(string key)
        {
            return Get(key);
        }

        /// <summary>
        /// Works on a key snapshot. A key removed after the snapshot and a disabled container are
        /// both skipped. Taking a provider here builds it if it was added on demand, so the
        /// predicate sees only built providers.
        /// </summary>
        public ICollection<KeyValuePair<string, TProvider>> Get(Predicate<KeyValuePair<string, TProvider>> predicate)
        {
            if (predicate == null)
                throw new ArgumentNullException("predicate");
            List<KeyValuePair<string, TProvider>> result = new List<KeyValuePair<string, TProvider>>();
            foreach (string key in GetKeys())
            {
                TProvider provider;
                if (TryGet(key, out provider))
                {
                    KeyValuePair<string, TProvider> pair = new KeyValuePair<string, TProvider>(key, provider);
                    if (predicate(pair))
                        result.Add(pair);
                }
            }
            return result;
        }

        /// <summary>
        /// The providers that can be had now; disabled ones are left out.
        /// </summary>
        public IEnumerable<TProvider> GetAll()
        {
            List<TProvider> result = new List<TProvider>();
            foreach (KeyValuePair<string, TProvider> pair in Get(p => true))
            {
                result.Add(pair.Value);
            }
            return result;
        }

        IEnumerable IProviderCollection.GetAll()
        {
            return GetAll();
        }

        public IEnumerator<TProvider> GetEnumerator()
        {
            return GetAll().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Default provider

        /// <summary>
        /// The key must already be present; a missing key throws KeyNotFoundException and keeps the
        /// old default.
        /// </summary>
        public void SetDefaultKey(string key)
        {
            lock (lockObject)
            {
                GuardWritable();
                if (!containers.ContainsKey(key))
                    throw new KeyNotFoundException(key);
                defaultKey = key;
                version++;
            }
        }

        public void ClearDefaultKey()
        {
            lock (lockObject)
            {
                GuardWritable();
                defaultKey = null;
                version++;
            }
        }

        public string GetDefaultKey()
        {
            return defaultKey;
        }

        /// <summary>
        /// Reads the default key once into a local, so the null check and the lookup use the same
        /// value even if another thread changes it. Example: with default key "a" whose container
        /// is disabled, the result is false and the provider is null.
        /// </summary>
        public bool TryGetDefault(out TProvider provider)
        {
            provider = null;
            string key = defaultKey;
            return key != null && TryGet(key, out provider);
        }

        bool IProviderCollection.TryGetDefault(out object provider)
        {
            TProvider found;
            bool result = TryGetDefault(out found);
            provider = found;
            return result;
        }

        /// <summary>
        /// Throws InvalidOperationException both when no default is set and when the default's
        /// provider cannot be had.
        /// </summary>
        public TProvider GetDefault()
        {
            TProvider provider;
            if (!TryGetDefault(out provider))
                throw new InvalidOperationException();
            return provider;
        }

        object IProviderCollection.GetDefault()
        {
            return GetDefault();
        }

        #endregion

        /// <summary>
        /// Holds one provider, made by its factory at the first request.
        /// </summary>
        private sealed class Container : IProviderContainer<TProvider>
        {
            private readonly Guid containerId = Guid.NewGuid();
            private readonly string providerId;
            private readonly Type providerType;
            private readonly Func<object> factory;
            /// <summary>
            /// Stays null until the factory first returns a non-null object; a factory that returns
            /// null leaves it empty, so the next request calls the factory again.
            /// </summary>
            private TProvider provider;
            /// <summary>
            /// A disabled container reports no provider and never calls its factory.
            /// </summary>
            private bool enabled = true;

            public Container(string providerId, Type providerType, Func<object> factory)
            {
                if (String.IsNullOrEmpty(providerId))
                    throw new ArgumentNullException("providerId");
                this.providerId = providerId;
                this.providerType = providerType;
                this.factory = factory;
            }

            public Guid ContainerId
            {
                get { return containerId; }
            }

            public string ProviderId
            {
                get { return providerId; }
            }

            public Type RegisterAsType
            {
                get { return typeof(TProvider); }
            }

            public Type ProviderType
            {
                get { return providerType; }
            }

            public bool Enabled
            {
                get { return enabled; }
                set { enabled = value; }
            }

            public bool WaitRemove
            {
                get { return false; }
            }

            /// <summary>
            /// The factory call and the store happen under the container's own lock, so two first
            /// requests build the provider only once. Example: two threads asking an on-demand
            /// container at the same moment get the same instance, made by a single factory call.
            /// </summary>
            public bool TryGetProvider(out TProvider provider)
            {
                provider = null;
                if (!enabled)
                    return false;
                lock (this)
                {
                    if (this.provider == null)
                        this.provider = (TProvider)factory();
                    provider = this.provider;
                }
                return true;
            }

            bool IProviderContainer.TryGetProvider(out object provider)
            {
                TProvider found;
                bool result = TryGetProvider(out found);
                provider = found;
                return result;
            }

            /// <summary>
            /// Returns null when the container is disabled instead of throwing.
            /// </summary>
            public TProvider Provider
            {
                get
                {
                    TProvider found;
                    TryGetProvider(out found);
                    return found;
                }
            }

            object IProviderContainer.Provider
            {
                get { return Provider; }
            }
        }
    }
}
