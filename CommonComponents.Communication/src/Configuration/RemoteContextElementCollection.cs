/*
 * Lets the configuration system read a list of RemoteContextElement entries. It creates one
 * element per parsed entry and files it under the Key of that element.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Collection of <see cref="RemoteContextElement"/> items, keyed case-insensitively.
    /// </summary>
    [ConfigurationCollection(typeof(RemoteContextElement))]
    public sealed class RemoteContextElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Keys go through OrdinalIgnoreCase, so two keys differing only in case refer to the same
        /// entry.
        /// </summary>
        public RemoteContextElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        protected override ConfigurationElement CreateNewElement()
        {
            return new RemoteContextElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((RemoteContextElement)element).Key;
        }
    }
}
