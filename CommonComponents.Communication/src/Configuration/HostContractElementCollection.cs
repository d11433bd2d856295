/*
 * Lets the configuration system read a list of HostContractElement entries. It creates one element
 * per entry it parses and files each one under that element's Key.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Collection of <see cref="HostContractElement"/> items, keyed case-insensitively.
    /// </summary>
    [ConfigurationCollection(typeof(HostContractElement))]
    public sealed class HostContractElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Keys are compared ordinally and without regard to case, so "A" and "a" address one
        /// entry.
        /// </summary>
        public HostContractElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        protected override ConfigurationElement CreateNewElement()
        {
            return new HostContractElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((HostContractElement)element).Key;
        }
    }
}
