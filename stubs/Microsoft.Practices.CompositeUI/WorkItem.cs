// Stand-in for CAB's WorkItem (Microsoft.Practices.CompositeUI), written from this code's callers, with the
// members this code's own CAB fork added: Providers, AcquireManagedObjectCollection/TryGetManagedObjectCollection,
// a virtual RootWorkItem and ServiceCollection.ParentLookup (the hooks CommonComponents.Uc.Cab.Extension uses
// for isolated WorkItems and the host connector).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Unlike CAB's WorkItem, this one has no Status, State, Activate, Deactivate or lifecycle
    /// events, so it cannot be deactivated or report that it was terminated.
    /// </summary>
    public class WorkItem
    {
        private WorkItem parent;
        private string id = Guid.NewGuid().ToString();
        private Builder builder;
        private readonly ConditionalWeakTable<object, object> built = new ConditionalWeakTable<object, object>();
        private readonly Dictionary<KeyValuePair<Type, string>, object> namedCollections = new Dictionary<KeyValuePair<Type, string>, object>();
        private readonly ServiceCollection services;
        private readonly ProviderCollection providers;
        private readonly ManagedObjectCollection<object> items;
        private readonly ManagedObjectCollection<object> smartParts;
        private readonly ManagedObjectCollection<WorkItem> workItems;
        private readonly ManagedObjectCollection<IWorkspace> workspaces;
        private readonly ManagedObjectCollection<Command> commands;

        public WorkItem()
        {
            services = new ServiceCollection(this);
            providers = new ProviderCollection(this);
            items = new ManagedObjectCollection<object>(this);
            smartParts = new ManagedObjectCollection<object>(this);
            workItems = new ManagedObjectCollection<WorkItem>(this);
            workspaces = new ManagedObjectCollection<IWorkspace>(this);
            commands = new ManagedObjectCollection<Command>(this);
        }

        public string ID
        {
            get { return id; }
        }

        public WorkItem Parent
        {
            get { return parent; }
        }

        /// <summary>The top of the chain of parents; the fork lets a subclass stop it at itself.</summary>
        public virtual WorkItem RootWorkItem
        {
            get { return parent == null ? this : parent.RootWorkItem; }
        }

        public ServiceCollection Services
        {
            get { return services; }
        }

        public ProviderCollection Providers
        {
            get { return providers; }
        }

        public ManagedObjectCollection<object> Items
        {
            get { return items; }
        }

        public ManagedObjectCollection<object> SmartParts
        {
            get { return smartParts; }
        }

        public ManagedObjectCollection<WorkItem> WorkItems
        {
            get { return workItems; }
        }

        public ManagedObjectCollection<IWorkspace> Workspaces
        {
            get { return workspaces; }
        }

        public ManagedObjectCollection<Command> Commands
        {
            get { return commands; }
        }

        /// <summary>The named collection of this WorkItem, created on first use.</summary>
        public ManagedObjectCollection<TItem> AcquireManagedObjectCollection<TItem>(string name)
        {
            ManagedObjectCollection<TItem> collection;
            if (!TryGetManagedObjectCollection(name, out collection))
            {
                collection = new ManagedObjectCollection<TItem>(this);
                namedCollections.Add(new KeyValuePair<Type, string>(typeof(TItem), name), collection);
            }
            return collection;
        }

        public bool TryGetManagedObjectCollection<TItem>(string name, out ManagedObjectCollection<TItem> collection)
        {
            object found;
            namedCollections.TryGetValue(new KeyValuePair<Type, string>(typeof(TItem), name), out found);
            collection = (ManagedObjectCollection<TItem>)found;
            return collection != null;
        }

        /// <summary>Called last when the builder has built this WorkItem (after it was added to its parent).</summary>
        public virtual void OnBuiltUp(string id)
        {
            if (!string.IsNullOrEmpty(id))
                this.id = id;
        }

        /// <summary>Terminates the child WorkItems, then takes this one out of its parent.</summary>
        public void Terminate()
        {
            // CAB's Terminate also disposes the WorkItem's contents and sets its Status to
            // Terminated; this stub only terminates the children and detaches from the parent.
            foreach (WorkItem child in new List<WorkItem>(workItems.Values))
                child.Terminate();
            if (parent != null)
                parent.workItems.Remove(this);
        }

        #region Building (used by the collections and the application)

        internal Builder Builder
        {
            get
            {
                if (parent != null)
                    return parent.Builder;
                return builder ?? (builder = CreateBuilder());
            }
        }

        internal static Builder CreateBuilder()
        {
            Builder newBuilder = new Builder();
            // CAB's builder also has an event-broker strategy that wires [EventPublication] and
            // [EventSubscription] members; none is added here, so those attributes do nothing.
            newBuilder.Strategies.Add(new PropertyInjectionStrategy(), BuilderStage.Initialization);
            newBuilder.Strategies.Add(new MethodInjectionStrategy(), BuilderStage.Initialization);
            newBuilder.Strategies.Add(new CommandHandlerStrategy(), BuilderStage.PostInitialization);
            newBuilder.Strategies.Add(new ControlStrategy(), BuilderStage.PostInitialization);
            newBuilder.Strategies.Add(new BuiltUpStrategy(), BuilderStage.PostInitialization);
            return newBuilder;
        }

        /// <summary>Makes this the root of an application: its builder, the default module services, then built up.</summary>
        internal void InitializeAsRoot(Builder rootBuilder)
        {
            builder = rootBuilder;
            // Only the module enumerator and loader are registered here, whereas a CAB application
            // puts further default services on the root, such as authentication and the WorkItem
            // type catalog.
            services.Add(typeof(Services.IModuleEnumerator), new FileCatalogModuleEnumerator());
            services.Add(typeof(Services.IModuleLoaderService), new ModuleLoaderService());
            BuildUp(this, id);
        }

        internal void Attach(WorkItem child, string childId)
        {
            child.parent = this;
            child.id = childId;
        }

        /// <summary>Creates an object through its injection constructor (or its only or parameterless one).</summary>
        internal object Create(Type type)
        {
            return Injection.Create(this, type);
        }

        /// <summary>Runs the builder's chain once per object and WorkItem.</summary>
        internal object BuildUp(object item, string itemId)
        {
            if (item == null || IsBuilt(item))
                return item;
            built.Add(item, null);
            Locator locator = new Locator();
            locator.Add(new DependencyResolutionLocatorKey(typeof(WorkItem), null), this);
            return Builder.BuildUp(locator, item.GetType(), item, itemId);
        }

        internal bool IsBuilt(object item)
        {
            object unused;
            return built.TryGetValue(item, out unused);
        }

        #endregion
    }
}
