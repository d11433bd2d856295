// Stand-in for Infragistics.Win.ValueList and its collections: named lists of (data value, display
// text) pairs that editors show instead of raw values.
using System.Collections.Generic;

namespace Infragistics.Win
{
    public class ValueList
    {
        private readonly ValueListItemsCollection items = new ValueListItemsCollection();

        public ValueList(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
        /// <summary>
        /// Only stored in this stub and never read, whereas Infragistics editors use it to choose
        /// what an item shows, such as its display text, data value or picture.
        /// </summary>
        public ValueListDisplayStyle DisplayStyle { get; set; }
        public ValueListItemsCollection ValueListItems { get { return items; } }
    }

    public class ValueListItem
    {
        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; private set; }
        public string DisplayText { get; private set; }
    }

    public class ValueListItemsCollection : List<ValueListItem>
    {
        public ValueListItem Add(object dataValue)
        {
            return Add(dataValue, dataValue == null ? string.Empty : dataValue.ToString());
        }

        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            Add(item);
            return item;
        }
    }

    public class ValueListsCollection
    {
        private readonly Dictionary<string, ValueList> lists = new Dictionary<string, ValueList>();

        public ValueList this[string key] { get { return lists[key]; } }

        public ValueList Add(string key)
        {
            ValueList list = new ValueList(key);
            lists.Add(key, list);
            return list;
        }
    }
}
