/*
 * Lets the configuration system read a list of LocalContextElement entries. It creates one element
 * per parsed entry and indexes each by the Key property of that element.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Collection of <see cref="LocalContextElement"/> items, keyed case-insensitively.
    /// </summary>
    [ConfigurationCollection(typeof(LocalContextElement))]
    public sealed class LocalContextElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// With OrdinalIgnoreCase, keys differing only in letter case are treated as one and the
        /// same entry.
        /// </summary>
        public LocalContextElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        protected override ConfigurationElement CreateNewElement()
        {
            return new LocalContextElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((LocalContextElement)element).Key;
        }
    }
}
