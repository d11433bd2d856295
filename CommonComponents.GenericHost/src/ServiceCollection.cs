/*
 * Wraps a Unity container as the host's service registry, with a custom lookup extension used for
 * existence checks and for `Get`. Every `Add` variant first checks the lookup and throws if the
 * type is already present. It then registers inside a `LogWriteScope` and marks the scope complete
 * only after registration succeeds. The on-demand and `AddNew` paths register container-controlled
 * singletons. `AddNew` also resolves the instance at once. `Resolve` goes straight to the
 * container, while `Get` and `TryGet` go only through the lookup extension. Child collections wrap
 * a child container and reuse the parent's log writer.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared.Services.Internal.Logging;
using Microsoft.Practices.Unity;
using CommonComponents.GenericHost.AppHost.Instrumentation;
using CommonComponents.GenericHost.UnityExtension;

namespace CommonComponents.GenericHost
{
    internal class ServiceCollection : IServiceCollection
    {
        #region Fields

        /// <summary>
        /// Taken from the constructor or, for a child, resolved from the parent. Every `Add` method
        /// uses it to decide whether to build log parameters.
        /// </summary>
        private readonly ILogWriter logWriter;
        /// <summary>
        /// Stored for child collections only. It stays null for a root collection.
        /// </summary>
        private readonly IServiceCollection parent;

        private IUnityContainer servicesContainer;
        private IUnityLookupStrategiesExtension lookupExtension;

        #endregion

        /// <summary>
        /// The parent must already have `ILogWriter` resolvable, otherwise resolving it here fails
        /// before the child container is even created.
        /// </summary>
        public ServiceCollection(ServiceCollection parent)
        {
            logWriter = parent.Resolve<ILogWriter>();
            this.parent = parent;
            InitializeServicesContainer(parent.ServicesContainer.CreateChildContainer());
        }

        /// <summary>
        /// Builds a root collection over an existing container. The log writer is required by every
        /// `Add` method, which call `ShouldWrite` on it.
        /// </summary>
        public ServiceCollection(IUnityContainer servicesContainer, ILogWriter logWriter)
        {
            this.logWriter = logWriter;
            InitializeServicesContainer(servicesContainer);
        }

        #region Properties

        internal IUnityContainer ServicesContainer
        {
            get { return servicesContainer; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Ensures that the container has a lookup strategies extension and caches it. The `Add`
        /// duplicate checks, `Get` and `TryGet` all depend on `lookupExtension` being non-null.
        /// </summary>
        private void InitializeServicesContainer(IUnityContainer servicesContainer)
        {
            this.servicesContainer = servicesContainer;
            // `Configure` returns null when no extension that implements the interface is
            // installed.
            lookupExtension = servicesContainer.Configure<IUnityLookupStrategiesExtension>();

            if (lookupExtension == null)
            {
                servicesContainer.AddNewExtension<UnityLookupStrategiesExtension>();
            }

            // Queried a second time so the field picks up the extension that was just added.
            // Without this line, a fresh container would leave the field null.
            lookupExtension = servicesContainer.Configure<IUnityLookupStrategiesExtension>();
        }

        #endregion

        #region IServiceCollection

        public void Add<TService>(TService serviceInstance)
        {
            Add(typeof (TService), serviceInstance);
        }

        public void Add(Type serviceType, object serviceInstance)
        {
            object service;

            // Duplicate check: a type the lookup already finds cannot be registered again, and
            // `ServiceAlreadyRegisteredException` is thrown instead.
            if (TryGet(serviceType, out service))
            {
                throw new ServiceAlreadyRegisteredException(serviceType);
            }
            IDictionary<string, object> parameters = null;

            // The parameter dictionary is built only when the writer will record this event level.
            // Otherwise the scope receives null.
            if (logWriter.ShouldWrite(LogWriteScopeInfos.ServiceCollectionAddServiceScopeInfo.EventsLevel))
            {
                parameters = new Dictionary<string, object>(2);
                parameters.Add("ContractType", serviceType.FullName);
                parameters.Add("ServiceType", serviceInstance.GetType().FullName);
            }

            using (var scope = new
                                   LogWriteScope(logWriter,
                                                 LogWriteScopeInfos.ServiceCollectionAddServiceScopeInfo, parameters))
            {
                servicesContainer.RegisterInstance(serviceType, serviceInstance);

                // `Complete` is reached only when `RegisterInstance` does not throw. Otherwise the
                // scope is disposed without being completed.
                scope.Complete();
            }
        }

        public void AddOnDemand<TService>()
        {
            AddOnDemand(typeof (TService));
        }

        public void AddOnDemand<TService, TRegisterAs>() where TService : TRegisterAs
        {
            AddOnDemand(typeof (TService), typeof (TRegisterAs));
        }

        public void AddOnDemand(Type serviceType)
        {
            object service;

            // Unlike the two-type overload below, this checks the concrete type itself, since it
            // is also the registration key.
            if (TryGet(serviceType, out service))
            {
                throw new ServiceAlreadyRegisteredException(serviceType);
            }
            IDictionary<string, object> parameters = null;

            if (logWriter.ShouldWrite(LogWriteScopeInfos.ServiceCollectionAddServiceScopeInfo.EventsLevel))
            {
                parameters = new Dictionary<string, object>(1);
                parameters.Add("ServiceType", serviceType.FullName);
                parameters.Add("AddOnDemand", true);
            }

            using (var scope = new
                                   LogWriteScope(logWriter,
                                                 LogWriteScopeInfos.ServiceCollectionAddServiceScopeInfo, parameters))
            {
                // `ContainerControlledLifetimeManager` makes the container build one instance on
                // first resolve and return it on every later resolve.
                servicesContainer.RegisterType(serviceType, new ContainerControlledLifetimeManager());

                scope.Complete();
            }
        }

        public void AddOnDemand(Type serviceType, Type registerAs)
        {
            object service;

            // Checks `serviceType`, while the registration is keyed by `registerAs`.
            if (TryGet(serviceType, out service))
            {
                throw new ServiceAlreadyRegisteredException(serviceType);
            }
            IDictionary<string, object> parameters = null;

            if (logWriter.ShouldWrite(LogWriteScopeInfos.ServiceCollectionAddServiceScopeInfo.EventsLevel))
            {
                parameters = new Dictionary<string, object>(3);
                parameters.Add("ContractType", registerAs.FullName);
                parameters.Add("ServiceType", serviceType.FullName);
                parameters.Add("AddOnDemand", true);
            }

            using (var scope = new
                                   LogWriteScope(logWriter,
                                                 LogWriteScopeInfos.ServiceCollectionAddServiceScopeInfo, parameters))
            {
                // Maps `registerAs` to `serviceType`, so resolving `registerAs` yields a single
                // lazily built `serviceType` instance.
                servicesContainer.RegisterType(registerAs, serviceType, new ContainerControlledLifetimeManager());

                scope.Complete();
            }
        }

        public TService AddNew<TService>()
        {
            return (TService) AddNew(typeof (TService));
        }

        public TRegisterAs AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            return (TRegisterAs) AddNew(typeof (TService), typeof (TRegisterAs));
        }

        public object AddNew(Type serviceType)
        {
            object service;

            if (TryGet(serviceType, out service))
            {
                throw new ServiceAlreadyRegisteredException(serviceType);
            }
            IDictionary<string, object> parameters = null;

            if (logWriter.ShouldWrite(LogWriteScopeInfos.ServiceCollectionAddServiceScopeInfo.EventsLevel))
            {
                parameters = new Dictionary<string, object>(2);
                parameters.Add("ServiceType", serviceType.FullName);
                parameters.Add("AddNew", true);
            }

            using (var scope = new
                                   LogWriteScope(logWriter,
                                                 LogWriteScopeInfos.ServiceCollectionAddServiceScopeInfo, parameters))
            {
                servicesContainer.RegisterType(serviceType, new ContainerControlledLifetimeManager());
                // The scope is completed before resolving, so a failure in `Resolve` still leaves
                // the registration logged as complete.
                scope.Complete();

                // Builds the singleton now and returns it. Later resolves of `serviceType` return
                // this same object.
                return servicesContainer.Resolve(serviceType);
            }
        }

        public object AddNew(Type serviceType, Type registerAs)
        {
            object service;

            // Here the duplicate check and the error use the contract type `registerAs`, matching
            // the key used for registration and resolution.
            if (TryGet(registerAs, out service))
            {
                throw new ServiceAlreadyRegisteredException(registerAs);
            }
            IDictionary<string, object> parameters = null;

            if (logWriter.ShouldWrite(LogWriteScopeInfos.ServiceCollectionAddServiceScopeInfo.EventsLevel))
            {
                parameters = new Dictionary<string, object>(2);
                parameters.Add("ContractType", registerAs.FullName);
                parameters.Add("ServiceType", serviceType.FullName);
                parameters.Add("AddNew", true);
            }

            using (var scope = new
                                   LogWriteScope(logWriter,
                                                 LogWriteScopeInfos.ServiceCollectionAddServiceScopeInfo, parameters))
            {
                servicesContainer.RegisterType(registerAs, serviceType, new ContainerControlledLifetimeManager());
                scope.Complete();

                // Returns the singleton resolved through its contract type, for example the
                // `ServerModuleLoaderService` registered as `IServerModuleLoaderService`.
                return servicesContainer.Resolve(registerAs);
            }
        }

        public TService Resolve<TService>()
        {
            // Goes straight to Unity and bypasses the lookup extension, so it follows the
            // container's own rules, unlike `Get`.
            return servicesContainer.Resolve<TService>();
        }

        public object Resolve(Type serviceType)
        {
            return servicesContainer.Resolve(serviceType);
        }

        public object Get(Type serviceType)
        {
            object service;

            // The two null arguments are passed unchanged to the extension.
            if (!lookupExtension.DoLookUp(serviceType, null, null, out service))
            {
                // Throws instead of returning null, so callers that can accept a missing service
                // should use `TryGet`.
                throw new ResolutionFailedException(serviceType, null, null);
            }

            return service;
        }

        public TService Get<TService>()
        {
            return (TService) Get(typeof (TService));
        }

        public bool TryGet(Type serviceType, out object serviceInstance)
        {
            // The out value is set to null before the lookup so that it is defined when the method
            // returns false.
            serviceInstance = null;
            object tmpService;

            if (!lookupExtension.DoLookUp(serviceType, null, null, out tmpService))
            {
                return false;
            }

            serviceInstance = tmpService;

            return true;
        }

        public bool TryGet<TService>(out TService serviceInstance)
        {
            serviceInstance = default(TService);
            object tmpService;

            if (!TryGet(typeof (TService), out tmpService))
            {
                return false;
            }

            // The cast throws `InvalidCastException` if the lookup returns an object that is not a
            // `TService`.
            serviceInstance = (TService) tmpService;

            return true;
        }

        public IServiceCollection CreateChildServiceCollection()
        {
            // The child gets its own child container of this one, plus its own lookup extension
            // set up by `InitializeServicesContainer`.
            return new ServiceCollection(this);
        }

        #endregion
    }
}
