/*
 * Holds a provider registered under TRegisterAs through a weak reference, so keeping the container
 * does not keep the provider alive. Once the provider has been collected, the container reports
 * WaiteRemove, Enabled turns false, and TryGet returns false. Every container gets its own Guid as
 * UniqId, even when it wraps the same instance as another container.
 */
using System;
using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Library.Search
{
    internal sealed class SearchProviderContainer<TRegisterAs> : IProviderContainer<TRegisterAs>
        where TRegisterAs : class
    {
        private Guid uniqId;
        /// <summary>
        /// Every accessor reads Target from here, and Target becomes null once the provider is
        /// collected.
        /// </summary>
        private WeakReference instance;
        /// <summary>
        /// Holds only the value given to the setter. The Enabled getter also checks liveness, so
        /// setting true on a collected provider still reads back false.
        /// </summary>
        private Boolean enabled;
        private Guid subsystemId;
        public SearchProviderContainer(Guid subsystemId, TRegisterAs instance)
        {
            uniqId = Guid.NewGuid();
            this.subsystemId = subsystemId;
            if (instance == null)
                throw new ArgumentNullException("instance");
            this.instance = new WeakReference(instance);
            enabled = true;
        }
        #region IProviderContainer<TRegister> Members

        public Guid UniqId
        {
            get { return uniqId; }
        }

        public Boolean Enabled
        {
            get { return (enabled && !WaiteRemove); }
            set { enabled = value; }
        }

        public Boolean WaiteRemove
        {
            get { return !instance.IsAlive; }
        }

        public Type RegisterAsType
        {
            get { return typeof(TRegisterAs); }
        }

        public Type ProviderType
        {
            get
            {
                if (instance.IsAlive)
                    return instance.Target.GetType();

                // This is reached only after the provider has been collected.
                throw new InvalidOperationException("This provider waite to remove.");
            }
        }

        /// <summary>
        /// After collection, provider is set to null (the cast of null succeeds) and false is
        /// returned.
        /// </summary>
        public bool TryGet(out TRegisterAs provider)
        {
            provider = (TRegisterAs)instance.Target;
            return instance.IsAlive;
        }

        public bool TryGet(out object provider)
        {
            provider = instance.Target;
            return instance.IsAlive;
        }

        #endregion

        #region IProviderContainer Members

        public string Id
        {
            get {
                // This container type always reports a null Id.
                return null;
            }
        }

        object IProviderContainer.Provider
        {
            get { return instance.Target; }
        }

        TRegisterAs IProviderContainer<TRegisterAs>.Provider
        {
            get { return (TRegisterAs)instance.Target; }
        }

        #endregion
    }
}
