/*
 * A configuration collection of KeyValueElement items, keyed by each element's Key. Its string
 * indexer returns an empty string when a key is missing. The generic subclass builds a default
 * ElementNames subtype and copies its three names, so a configuration section can use its own tag
 * names for add, remove and clear.
 */
using System;
using System.Configuration;
using GARVANEX.Common.Extensions;

namespace GARVANEX.Common.Configuration
{
    // "Класс коллекции. На базе .net-класса ConfigurationElementCollection."
    public class KeyValueElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// The collection declares no attributes of its own, so a single empty property collection
        /// is shared by all instances.
        /// </summary>
        private static ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        // / Метод возвращает объект, управляющий доступом к элементу.
        protected override ConfigurationElement CreateNewElement()
        {
            return new KeyValueElement();
        }

        // / Метод возвращает ключ элемента.
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((KeyValueElement)element).Key;
        }

        // / Метод возвращает элемент коллекции, связанный с переданным значением ключа.
        new public string this[string key]
        {
            get
            {
                KeyValueElement element = (KeyValueElement)BaseGet(key);
                // A missing key gives String.Empty, not null. A caller therefore cannot tell an
                // absent key from a key whose Value is empty.
                return (element == null) ? String.Empty : element.Value;
            }
        }
    }

    public class KeyValueElementCollection<TElementNames> : KeyValueElementCollection
        where TElementNames : ElementNames, new()
    {
        public KeyValueElementCollection()
        {
            // The names object is created only to be read: its three names replace the base
            // collection's defaults once, at construction.
            new TElementNames().Do(names =>
                {
                    AddElementName = names.AddElementName;
                    RemoveElementName = names.RemoveElementName;
                    ClearElementName = names.ClearElementName;
                });
        }
    }
}
