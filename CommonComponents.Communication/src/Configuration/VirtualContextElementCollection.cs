/*
 * Provides a typed collection of VirtualContextElement entries for the .NET configuration system,
 * keyed by each element's Key and compared without regard to case. It maps typed add, remove,
 * index and key lookups onto the protected members of ConfigurationElementCollection. Positional
 * assignment and Add both reach the BaseAdd override, which treats index -1 as append.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    [ConfigurationCollection(typeof(VirtualContextElement))]
    public sealed class VirtualContextElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Shared across instances and never filled, so no attributes are defined on the collection
        /// element itself.
        /// </summary>
        private static ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();
        /// <summary>
        /// Keys are compared ordinally and ignore case, so "Ctx" and "ctx" collide as one entry.
        /// </summary>
        public VirtualContextElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        public void Add(VirtualContextElement settings)
        {
            base.BaseAdd(settings);
        }

        protected override void BaseAdd(int index, ConfigurationElement element)
        {
            // -1 means append. In that case the false argument stops an exception when the key is
            // already present.
            if (index == -1)
                base.BaseAdd(element, false);
            else
                base.BaseAdd(index, element);
        }

        public void Clear()
        {
            base.BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new VirtualContextElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // The cast assumes that every element stored here was made by CreateNewElement or
            // passed through the typed Add.
            return ((VirtualContextElement)element).Key;
        }

        public int IndexOf(VirtualContextElement settings)
        {
            return base.BaseIndexOf(settings);
        }

        public void Remove(VirtualContextElement settings)
        {
            // Removal happens only when the element is located. The entry is then dropped by its
            // Key.
            if (base.BaseIndexOf(settings) >= 0)
                base.BaseRemove(settings.Key);
        }

        public void Remove(String name)
        {
            base.BaseRemove(name);
        }

        public void RemoveAt(int index)
        {
            base.BaseRemoveAt(index);
        }

        public new VirtualContextElement this[String name]
        {
            get { return (VirtualContextElement)base.BaseGet(name); }
        }

        public VirtualContextElement this[int index]
        {
            get { return (VirtualContextElement)base.BaseGet(index); }
            set
            {
                // Removing any current occupant before inserting at the same index keeps the
                // replacement in that position.
                if (base.BaseGet(index) != null)
                    base.BaseRemoveAt(index);

                this.BaseAdd(index, value);
            }
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return _properties;
            }
        }
    }
}
