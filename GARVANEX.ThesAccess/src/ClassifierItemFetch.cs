/*
 * Holds fetched items of type T, each created as a new TM and initialized from one raw data item.
 */
using System.Collections.Generic;
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess
{
    public class ClassifierItemFetch<T, TM> : IFetch<T>
        where TM : T, IAccessorInitializer, new()
    {

        private ICollection<T> _fetch;
        public ICollection<T> Items
        {
            get { return _fetch; }
            set { _fetch = value; }
        }

        public int RecordCount
        {
            // Items must be set, by AddRange or the setter, before this or First is used.
            get { return _fetch.Count; }
        }

        public T First()
        {
            T first = default(T);
            IEnumerator<T> items = _fetch.GetEnumerator();
            if (items.MoveNext())
                first = items.Current;
            else
                first = default(T);
            return first;

        }


        /// <summary>
        /// Each call replaces Items with a new list rather than adding to it. Every data item
        /// yields one new TM, filled by Init and stored as T.
        /// </summary>
        public void AddRange(IEnumerable<IDataItem> data)
        {
            Items = new List<T>();

            foreach (IDataItem itemData in data)
            {
                IAccessorInitializer curInitItem = new TM() as IAccessorInitializer;
                
                curInitItem.Init(itemData);
                Items.Add((T)curInitItem);
            }
        }

    }
}
