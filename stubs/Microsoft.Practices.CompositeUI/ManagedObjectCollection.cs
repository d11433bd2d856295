// Stand-in for CAB's ManagedObjectCollection<TItem> (Microsoft.Practices.CompositeUI.Collections): the objects of
// one WorkItem by id (Items, SmartParts, WorkItems, Workspaces, Commands and the fork's named collections).
// Every object added is built up once in that WorkItem; look-ups are local to it.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Commands;

namespace Microsoft.Practices.CompositeUI.Collections
{
    public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
    {
        private readonly WorkItem owner;
        private readonly List<KeyValuePair<string, TItem>> items = new List<KeyValuePair<string, TItem>>();

        internal ManagedObjectCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        /// <summary>The object with that id, or the default (null) when there is none.</summary>
        public TItem this[string id]
        {
            // A missing id gives the default (null) here for every collection, unlike CAB, where
            // the Commands collection uses IndexerCreationPolicy.Create and creates and adds a
            // Command for a name it does not have.
            get
            {
                int index = IndexOf(id);
                return index < 0 ? default(TItem) : items[index].Value;
            }
        }

        public void Add(TItem item)
        {
            Add(item, null);
        }

        /// <summary>Adds under the id (a new one when null), then builds the object up in the WorkItem.</summary>
        public void Add(TItem item, string id)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            if (id == null)
                id = Guid.NewGuid().ToString();
            if (IndexOf(id) >= 0)
                throw new ArgumentException(string.Format("An object with the id {0} is already in the collection.", id));
            WorkItem child = item as WorkItem;
            if (child != null)
                owner.Attach(child, id);
            Command command = item as Command;
            if (command != null && command.Name == null)
                command.Name = id;
            items.Add(new KeyValuePair<string, TItem>(id, item));
            owner.BuildUp(item, id);
        }

        public TTypeToBuild AddNew<TTypeToBuild>() where TTypeToBuild : TItem
        {
            return (TTypeToBuild)AddNew(typeof(TTypeToBuild), null);
        }

        public TTypeToBuild AddNew<TTypeToBuild>(string id) where TTypeToBuild : TItem
        {
            return (TTypeToBuild)AddNew(typeof(TTypeToBuild), id);
        }

        public TItem AddNew(Type typeToBuild, string id)
        {
            TItem item = (TItem)owner.Create(typeToBuild);
            Add(item, id);
            return item;
        }

        public TTypeToGet Get<TTypeToGet>(string id)
        {
            return (TTypeToGet)(object)this[id];
        }

        public bool Contains(string id)
        {
            return IndexOf(id) >= 0;
        }

        public bool ContainsObject(TItem item)
        {
            return items.Exists(delegate(KeyValuePair<string, TItem> pair) { return ReferenceEquals(pair.Value, item); });
        }

        public ICollection<TSearchType> FindByType<TSearchType>()
        {
            List<TSearchType> found = new List<TSearchType>();
            foreach (KeyValuePair<string, TItem> pair in items)
                if (pair.Value is TSearchType)
                    found.Add((TSearchType)(object)pair.Value);
            return found;
        }

        /// <summary>
        /// This stub only drops the entry from this list; in CAB, Remove also takes the object out
        /// of the WorkItem's locator and tears it down through the builder.
        /// </summary>
        public void Remove(TItem item)
        {
            items.RemoveAll(delegate(KeyValuePair<string, TItem> pair) { return ReferenceEquals(pair.Value, item); });
        }

        internal IEnumerable<TItem> Values
        {
            get { foreach (KeyValuePair<string, TItem> pair in items.ToArray()) yield return pair.Value; }
        }

        public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private int IndexOf(string id)
        {
            return items.FindIndex(delegate(KeyValuePair<string, TItem> pair) { return pair.Key == id; });
        }
    }
}
