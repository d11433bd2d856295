/*
 * Keeps a registry that maps contract types to service containers and hands out service instances
 * by contract type. Registration copies the current dictionary under a lock, adds the new entry
 * and then replaces the field reference, so Resolve, TryResolve and the assembly list read without
 * locking and see a complete dictionary. A container either builds a new instance through the
 * builder service on every access or holds one lazily created, shared instance. Registering by
 * type, by instance or for several contracts at once all funnels into the container overload of
 * Add, which repeats the contract check and does the copy and swap.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;

using CommonComponents.Shared;

namespace CommonComponents.Communication.Server
{
    /// <summary>
    /// Ñëóæáà ðåãèñòðàöèè ñàìîé òóìîëè êëèåíòà.
    /// </summary>
    internal sealed class ServiceHost : IServiceHost
    {
        #region Internal Class

        // Âíóòðåííèé êëàññ, ðåàëèçóþùèé êîíòåéíåð ñåðâèñà.
        internal class InternalServiceContainer : IServiceContainer
        {
            // Ñëóæáà ñòðîèòåëåé.
            private IBuilderService builderService;
            // Òèï ñåðâèñà.
            private Type serviceType;
            // Àòðèáóòû ñåðâèñà.
            private ServiceInstanceMode contextMode;
            // Ýêçåìïëÿð ñåðâèñà.
            private object serviceInstance;
            // Îáúåêò áëîêèðîâêè.
            private object lockObject = new object();

            #region Constructors

            /// <summary>
            /// Èíèöèàëèçèðóåò íîâûé ýêçåìïëÿð êëàññà <see cref="InternalServiceContainer"/>.
            /// </summary>
            /// <param name="serviceType">Òèï ñåðâèñà.</param>
            /// <param name="contextMode">Àòðèáóòû ñåðâèñà.</param>
            public InternalServiceContainer(IBuilderService builderService, Type serviceType, ServiceInstanceMode contextMode)
            {
                // Only the type-based constructor needs the builder; the instance-based
                // constructor below leaves both the builder and the type null.
                if (ReferenceEquals(serviceType, null))
                    throw new ArgumentNullException("serviceType");
                if (builderService == null)
                    throw new ArgumentNullException("builderService");
                
                this.builderService = builderService;
                this.serviceType = serviceType;
                this.contextMode = contextMode;
            }

            /// <summary>
            /// Èíèöèàëèçèðóåò íîâûé ýêçåìïëÿð êëàññà <see cref="InternalServiceContainer"/>.
            /// </summary>
            /// <param name="serviceInstance">Ýêçåìïëÿð ñåðâèñà.</param>
            public InternalServiceContainer(object serviceInstance)
            {
                if (ReferenceEquals(serviceInstance, null))
                    throw new ArgumentNullException("serviceInstance");
                // With the instance set up front, GetSingle returns it on its first check and
                // never reaches CreateInstance, which would need the builder this constructor does
                // not take.
                this.serviceInstance = serviceInstance;
                this.contextMode = ServiceInstanceMode.Singleton;
            }

            #endregion

            #region IServiceContainer members

            /// <summary>
            /// Ïîëó÷àåò òèï ñåðâèñà.
            /// </summary>
            public Type ServiceType
            {
                get
                {
                    // A per-call container returns the declared type without building anything; a
                    // singleton returns the runtime type of its instance, which for a
                    // type-registered singleton forces its creation. Add(Type, IServiceContainer)
                    // reads this property, so registering a singleton by type builds its instance
                    // at registration time.
                    switch (this.contextMode)
                    {
                        case ServiceInstanceMode.PerCall:
                            return this.serviceType;
                        case ServiceInstanceMode.Singleton:
                            return this.GetSingle().GetType();
                        default:
                            // Any mode value other than the two handled above is rejected here and
                            // in Service.
                            throw new InvalidOperationException();
                    }
                }
            }

            /// <summary>
            /// Ïîëó÷àåò ýêçåìïëÿð ñåðâèñà.
            /// </summary>
            public object Service
            {
                get
                {
                    switch (this.contextMode)
                    {
                        case ServiceInstanceMode.PerCall:
                            // Per-call containers build a fresh object on every read, so two
                            // Resolve calls for the same contract return different instances.
                            return this.CreateInstance();
                        case ServiceInstanceMode.Singleton:
                            return this.GetSingle();
                        default:
                            throw new InvalidOperationException();
                    }
                }
            }
            #endregion

            // Ó÷èòûâàåò ïðèçíàê òîãî, ÷òî ýêçåìïëÿð ÿâëÿåòñÿ åäèíñòâåííûì.
            private object GetSingle()
            {
                // Double-checked locking: the unlocked read skips the lock once the instance
                // exists, and the second check inside the lock stops two threads that both saw
                // null from creating two instances.
                if (!ReferenceEquals(this.serviceInstance, null))
                    return this.serviceInstance;

                lock (this.lockObject)
                {
                    if (!ReferenceEquals(this.serviceInstance, null))
                        return this.serviceInstance;

                    // If the builder throws, the field stays null and the next call tries again.
                    this.serviceInstance = CreateInstance();

                    return this.serviceInstance;
                }
            }

            /// <summary>
            /// Ñîçäàåò ýêçåìïëÿð ñåðâèñà.
            /// </summary>
            /// <returns></returns>
            public object CreateInstance()
            {
                // Resolves the concrete service type, not the contract type, so the builder
                // decides how the object is constructed.
                return this.builderService.Resolve(this.serviceType);
            }
        }
        #endregion

        #region Private Instance Fields
        // Ñëóæáà ñòðîèòåëÿ.
        private IBuilderService builderService;

        // Êîíòåéíåðû ñåðâèñîâ.
        private Dictionary<Type, IServiceContainer> containers = new Dictionary<Type, IServiceContainer>();
        // Îáúåêò áëîêèðîâêè
        private object lockObject = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Èíèöèàëèçèðóåò íîâûé ýêçåìïëÿð êëàññà <see cref="ServiceHost"/>.
        /// </summary>
        public ServiceHost(CommonComponents.Shared.IBuilderService builderService)
        {
            if (builderService == null)
                throw new System.ArgumentNullException("builderService");

            this.builderService = builderService;
        }

        #endregion

        #region IServiceHost members

        /// <summary>
        /// Ïîâîëÿåò ïîëó÷àòü ñïèñîê âñåõ çàãðóæàåìûõ ñáîðîê ñ äàííûìè êîíòðàêòàìè.
        /// </summary>
        public ReadOnlyCollection<string> ServiceContractAssemblies
        {
            get
            {
                string assemblyName;
                Collection<string> assembliesCollection = new Collection<string>();
                // The foreach takes one enumerator from the dictionary referenced at that moment;
                // a registration that swaps in a new dictionary meanwhile does not disturb it.
                foreach (var item in this.containers)
                {
                    // Several contracts may live in one assembly, so the Contains check keeps each
                    // full name once, in the order first seen. For example, contracts IA and IB in
                    // one assembly and IC in another give two names.
                    assemblyName = item.Key.Assembly.FullName;
                    if (!assembliesCollection.Contains(assemblyName))
                        assembliesCollection.Add(assemblyName);
                }

                return new ReadOnlyCollection<string>(assembliesCollection);
            }
        }
        /// <summary>
        /// Ðåãèñòðèðóåò ñåðâèñ.
        /// </summary>
        /// <param name="contractType">Òèï êîíòðàêòà.</param>
        /// <param name="serviceType">Òèï ñåðâèñà.</param>
        /// <param name="contextMode">Àòðèáóòû ñåðâèñà.</param>
        public void Add(Type contractType, Type serviceType, ServiceInstanceMode contextMode)
        {
            if (ReferenceEquals(contractType, null))
                throw new ArgumentNullException("contractType");
            if (ReferenceEquals(serviceType, null))
                throw new ArgumentNullException("serviceType");

            // IsGenericType is true for both open and closed generic types, so any generic
            // contract is refused by this overload.
            if (contractType.IsGenericType)
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "Невозможно зарегистрировать сервис с контрактом \"{0}\". Обобщенные контракты не поддерживаются.", contractType.Name));

            // The service type must implement or derive from the contract; this is checked before
            // the container is built.
            if (!contractType.IsAssignableFrom(serviceType))
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, "Невозможно добавить сервис \"{0}\", так как он не реализует контракт \"{1}\".", serviceType, contractType));
            
            Add(contractType, (IServiceContainer)new InternalServiceContainer(this.builderService, serviceType, contextMode));
        }

        /// <summary>
        /// Ðåãèñòðèðóåò ýêçåìïëÿð ñåðâèñà.
        /// </summary>
        /// <param name="contractType">Òèï êîíòðàêòà.</param>
        /// <param name="serverInstance">Ýêçåìïëÿð ñåðâèñà.</param>
        public void Add(Type contractType, object serverInstance)
        {
            if (ReferenceEquals(contractType, null))
                throw new ArgumentNullException("contractType");
            if (ReferenceEquals(serverInstance, null))
                throw new ArgumentNullException("serverInstance");

            if (!contractType.IsAssignableFrom(serverInstance.GetType()))
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, "Невозможно добавить сервис \"{0}\", так как он не реализует контракт \"{1}\".", serverInstance.GetType(), contractType));

            // Instance containers are always singletons, so every Resolve of this contract returns
            // this same object.
            Add(contractType, (IServiceContainer)new InternalServiceContainer(serverInstance));
        }

        /// <summary>
        /// Ðåãèñòðèðóåò êîíòåéíåð ñåðâèñà.
        /// </summary>
        /// <param name="contractType">Òèï êîíòðàêòà.</param>
        /// <param name="container">Êîíòåéíåð.</param>
        public void Add(Type contractType, IServiceContainer container)
        {
            if (ReferenceEquals(contractType, null))
                throw new ArgumentNullException("contractType");
            if (ReferenceEquals(container, null))
                throw new ArgumentNullException("container");

            // For a singleton container created from a type, reading ServiceType here builds the
            // instance.
            if (!contractType.IsAssignableFrom(container.ServiceType))
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, "Невозможно добавить сервис \"{0}\", так как он не реализует контракт \"{1}\".", container.ServiceType, contractType));

            // Writers serialize on the lock so two concurrent registrations cannot each copy the
            // same old dictionary and lose one another's entry.
            lock (this.lockObject)
            {
                Dictionary<Type, IServiceContainer> newContainers = this.CloneContainers();

                // Dictionary.Add throws ArgumentException when the contract is already registered;
                // the throw comes before the swap, so the published dictionary stays unchanged.
                newContainers.Add(contractType, container);

                // Readers never lock, so the new dictionary is published only after it is fully
                // built.
                this.SwapContainers(newContainers);
            }
        }

        /// <summary>
        /// Ðåãèñòðèðóåò ýêçåìïëÿð ñåðâèñà äëÿ ìíîæåñòâà êîíòðàêòîâ.
        /// </summary>
        /// <param name="contractTypes">Íàáîð òèïîâ êîíòðàêòîâ.</param>
        /// <param name="serverInstance">Ýêçåìïëÿð ñåðâèñà.</param>
        public void Add(Type[] contractTypes, object serverInstance)
        {
            if (ReferenceEquals(contractTypes, null))
                throw new ArgumentNullException("contractTypes");
            if (ReferenceEquals(serverInstance, null))
                throw new ArgumentNullException("serverInstance");

            // Each contract goes through a separate Add with its own swap; if one fails, the
            // contracts before it in the array stay registered. An empty array registers nothing.
            foreach (Type contractType in contractTypes)
            {
                this.Add(contractType, serverInstance);
            }
        }

        /// <summary>
        /// Ðåãèñòðèðóåò òèï ñåðâèñà äëÿ ìíîæåñòâà êîíòðàêòîâ.
        /// </summary>
        /// <param name="contractTypes">Íàáîð òèïîâ êîíòðàêòîâ.</param>
        /// <param name="serviceType">Òèï ñåðâèñà.</param>
        /// <param name="instanceMode">Àòðèáóòû ñåðâèñà.</param>
        public void Add(Type[] contractTypes, Type serviceType, ServiceInstanceMode instanceMode)
        {
            if (ReferenceEquals(contractTypes, null))
                throw new ArgumentNullException("contractType");
            if (ReferenceEquals(serviceType, null))
                throw new ArgumentNullException("serviceType");

            // One container is shared by all contracts, so in singleton mode every contract in the
            // array resolves to the same instance.
            InternalServiceContainer container = new InternalServiceContainer(this.builderService, serviceType, instanceMode);

            foreach (Type contractType in contractTypes)
            {
                this.Add(contractType, (IServiceContainer)container);
            }
        }

        /// <summary>
        /// Ðàçðåøàåò ýêçåìïëÿð ñåðâèñà ïî òèïó êîíòðàêòà.
        /// </summary>
        /// <param name="contractType">Òèï êîíòðàêòà.</param>
        /// <returns>Ýêçåìïëÿð ñåðâèñà.</returns>
        public object Resolve(Type contractType)
        {
            if (ReferenceEquals(contractType, null))
                throw new ArgumentNullException("contractType");

            IServiceContainer container;
            // Lookup is by exact contract type; a service registered under a derived interface is
            // not found through its base interface.
            if (!this.containers.TryGetValue(contractType, out container))
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, "Для контракта \"{0}\" не был зарегистрирован сервис.", contractType));

            return container.Service;
        }

        /// <summary>
        /// Ðàçðåøàåò ýêçåìïëÿð ñåðâèñà ïî òèïó êîíòðàêòà.
        /// </summary>
        /// <param name="contractType">Òèï êîíòðàêòà.</param>
        /// <param name="serviceInstance">Ýêçåìïëÿð ñåðâèñà.</param>
        /// <returns>Ïðèçíàê òîãî, ðàçðåøåí ëè ýêçåìïëÿð ñåðâèñà.</returns>
        public bool TryResolve(Type contractType, out object serviceInstance)
        {
            if (ReferenceEquals(contractType, null))
                throw new ArgumentNullException("contractType");

            IServiceContainer container;
            if (!this.containers.TryGetValue(contractType, out container))
            {
                serviceInstance = null;
                return false;
            }

            // Only a missing registration yields false; an exception thrown while building the
            // instance still propagates.
            serviceInstance = container.Service;

            return true;
        }

        #endregion

        #region Private Method

        // Êëîíèðóåò àññîöèàòèâíûé ìàññèâ êîíòåéíåðîâ.
        [SuppressMessage("Microsoft.Design", "CA1062:The 'this' parameter is not validated as non-null.")]
        Dictionary<Type, IServiceContainer> CloneContainers()
        {
            // Copies the entries into a new dictionary; the container objects themselves are
            // shared with the old one.
            return new Dictionary<Type, IServiceContainer>(this.containers);
        }

        // Îáíîâëÿåò îáùóþ ïåðåìåííóþ íîâûì àññîöèàòèâíûì ìàññèâîì.
        [SuppressMessage("Microsoft.Design", "CA1062:The 'this' parameter is not validated as non-null.")]
        void SwapContainers(Dictionary<Type, IServiceContainer> newContainers)
        {
            this.containers = newContainers;

            // The full fence after the assignment keeps the write from being reordered with later
            // memory operations on this thread.
            Thread.MemoryBarrier();
        }
        #endregion
    }
}
