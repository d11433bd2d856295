/*
 * Lets System.Configuration read TransportChannelElement entries. CreateNewElement gives the base
 * class a fresh element to load, and GetElementKey gives the key it files that element under.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Collection of <see cref="TransportChannelElement"/> items, keyed case-insensitively.
    /// </summary>
    [ConfigurationCollection(typeof(TransportChannelElement))]
    public sealed class TransportChannelElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// OrdinalIgnoreCase makes keys case-insensitive, so entries whose keys differ only in case
        /// coincide.
        /// </summary>
        public TransportChannelElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        protected override ConfigurationElement CreateNewElement()
        {
            return new TransportChannelElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TransportChannelElement)element).Key;
        }
    }
}
