/*
 * Provides a typed collection of ServiceChannelElement entries for the .NET configuration system,
 * keyed by each element's Key with ordinal, case-insensitive comparison. Its public members are
 * thin typed wrappers over the protected members of ConfigurationElementCollection. The positional
 * setter and Add both go through the BaseAdd override, where index -1 appends.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Transport.Remoting.Configuration
{
    [ConfigurationCollection(typeof(ServiceChannelElement))]
    public sealed class ServiceChannelElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Static and empty: the collection contributes no attributes of its own and hands this
        /// same instance back from Properties.
        /// </summary>
        private static ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();
        /// <summary>
        /// Makes key matching ordinal and case-insensitive, so "Tcp" and "tcp" resolve to one
        /// channel entry.
        /// </summary>
        public ServiceChannelElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        public void Add(ServiceChannelElement settings)
        {
            base.BaseAdd(settings);
        }

        protected override void BaseAdd(int index, ConfigurationElement element)
        {
            // Index -1 appends; false avoids an exception when an element with that key already
            // exists.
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
            return new ServiceChannelElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ServiceChannelElement)element).Key;
        }

        public int IndexOf(ServiceChannelElement settings)
        {
            return base.BaseIndexOf(settings);
        }

        public void Remove(ServiceChannelElement settings)
        {
            // Nothing is removed unless the element is found; removal then uses its Key.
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

        public new ServiceChannelElement this[String name]
        {
            // Looks up by key with the case-insensitive comparer; BaseGet returns null when no
            // entry has that key.
            get { return (ServiceChannelElement)base.BaseGet(name); }
        }

        public ServiceChannelElement this[int index]
        {
            get { return (ServiceChannelElement)base.BaseGet(index); }
            set
            {
                // Any existing entry at the index is taken out first, so the new one lands at that
                // position.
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
