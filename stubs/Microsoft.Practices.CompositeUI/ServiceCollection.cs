// Stand-in for CAB's WorkItem.Services (Microsoft.Practices.CompositeUI.ServiceCollection): services by the type
// they are registered as; a look-up that fails here goes on to ParentLookup, which by default asks the parent
// WorkItem (the fork's hook: CommonComponents.Uc.Cab.Extension points it at the host or filters it).
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI
{
    public class ServiceCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        internal ServiceCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        /// <summary>Where a look-up goes when this WorkItem has no such service; null means the parent's services.</summary>
        public Func<Type, object> ParentLookup { get; set; }

        public TService Get<TService>()
        {
            return (TService)Get(typeof(TService), false);
        }

        public TService Get<TService>(bool ensureExists)
        {
            return (TService)Get(typeof(TService), ensureExists);
        }

        public object Get(Type serviceType)
        {
            return Get(serviceType, false);
        }

        public object Get(Type serviceType, bool ensureExists)
        {
            object service;
            if (!services.TryGetValue(serviceType, out service))
            {
                if (ParentLookup != null)
                    service = ParentLookup(serviceType);
                else if (owner.Parent != null)
                    service = owner.Parent.Services.Get(serviceType, false);
            }
            if (service == null && ensureExists)
                throw new InvalidOperationException(string.Format("The service {0} is not available in the WorkItem {1}.", serviceType, owner.ID));
            return service;
        }

        /// <summary>True when Get would find the service (here or further up).</summary>
        public bool Contains(Type serviceType)
        {
            return Get(serviceType, false) != null;
        }

        public void Add<TService>(TService serviceInstance)
        {
            Add(typeof(TService), serviceInstance);
        }

        internal void Add(Type serviceType, object serviceInstance)
        {
            if (serviceInstance == null)
                throw new ArgumentNullException("serviceInstance");
            if (services.ContainsKey(serviceType))
                throw new ArgumentException(string.Format("A service of type {0} is already registered in the WorkItem {1}.", serviceType, owner.ID));
            services.Add(serviceType, serviceInstance);
        }

        public TService AddNew<TService>()
        {
            return (TService)AddNew(typeof(TService), typeof(TService));
        }

        public TService AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            return (TService)AddNew(typeof(TService), typeof(TRegisterAs));
        }

        /// <summary>Creates the service in this WorkItem, registers it, then builds it up.</summary>
        public object AddNew(Type serviceType, Type registerAs)
        {
            object service = owner.Create(serviceType);
            Add(registerAs, service);
            return owner.BuildUp(service, null);
        }

        public void Remove<TService>()
        {
            services.Remove(typeof(TService));
        }
    }
}
