/*
 * Lets System.Configuration read HostElement entries. CreateNewElement supplies each element and
 * GetElementKey supplies the key that lookups and removals use.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Collection of <see cref="HostElement"/> items, keyed case-insensitively.
    /// </summary>
    [ConfigurationCollection(typeof(HostElement))]
    public sealed class HostElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Passing OrdinalIgnoreCase makes keys case-insensitive, so keys that differ only in case
        /// match.
        /// </summary>
        public HostElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        protected override ConfigurationElement CreateNewElement()
        {
            return new HostElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((HostElement)element).Key;
        }
    }
}
