// Stand-in for WorkItem.Providers, a member this code's own CAB fork added to Microsoft.Practices.CompositeUI:
// providers registered by the type they serve (and an optional id), found here or up the parents.
// A provider whose class carries CommonComponents.Uc.Cab.Extension.CabWeakReferenceProviderAttribute (matched
// by name, that assembly sits above this one) is held by a weak reference and drops out once collected.
using System;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    public class ProviderCollection
    {
        private readonly WorkItem owner;
        private readonly List<Entry> entries = new List<Entry>();

        internal ProviderCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        public void Add<TRegisterAs>(TRegisterAs provider)
        {
            Add(typeof(TRegisterAs), provider, null);
        }

        public void Add<TRegisterAs>(TRegisterAs provider, string id)
        {
            Add(typeof(TRegisterAs), provider, id);
        }

        public TProvider AddNew<TProvider, TRegisterAs>() where TProvider : TRegisterAs
        {
            return AddNew<TProvider, TRegisterAs>(null);
        }

        /// <summary>Creates and builds the provider in this WorkItem; an id already registered for the type is replaced.</summary>
        public TProvider AddNew<TProvider, TRegisterAs>(string id) where TProvider : TRegisterAs
        {
            object provider = owner.Create(typeof(TProvider));
            Add(typeof(TRegisterAs), provider, id);
            return (TProvider)owner.BuildUp(provider, id);
        }

        /// <summary>The live providers registered as T: this WorkItem's first, then (Up) its parents', in order of registration.</summary>
        public IEnumerable<T> GetProviders<T>(SearchMode searchMode)
        {
            List<T> found = new List<T>();
            for (WorkItem workItem = owner; workItem != null; workItem = searchMode == SearchMode.Up ? workItem.Parent : null)
            {
                List<Entry> list = workItem.Providers.entries;
                list.RemoveAll(delegate(Entry e) { return e.Target == null; });
                foreach (Entry entry in list)
                    if (entry.RegisterAs == typeof(T))
                        found.Add((T)entry.Target);
            }
            return found;
        }

        private void Add(Type registerAs, object provider, string id)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            if (id != null)
                entries.RemoveAll(delegate(Entry e) { return e.RegisterAs == registerAs && e.Id == id; });
            entries.Add(new Entry(registerAs, id, provider));
        }

        private sealed class Entry
        {
            public readonly Type RegisterAs;
            public readonly string Id;
            private readonly object strong;
            private readonly WeakReference weak;

            public Entry(Type registerAs, string id, object provider)
            {
                RegisterAs = registerAs;
                Id = id;
                bool holdWeakly = false;
                foreach (object attribute in provider.GetType().GetCustomAttributes(true))
                    holdWeakly |= attribute.GetType().Name == "CabWeakReferenceProviderAttribute";
                if (holdWeakly)
                    weak = new WeakReference(provider);
                else
                    strong = provider;
            }

            public object Target
            {
                get { return weak == null ? strong : weak.Target; }
            }
        }
    }
}
