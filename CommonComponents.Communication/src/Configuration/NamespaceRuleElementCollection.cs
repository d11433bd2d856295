/*
 * Lets System.Configuration read NamespaceRuleElement entries. It creates an element for each
 * entry it parses and keys each one by the element's Key.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Collection of <see cref="NamespaceRuleElement"/> items, keyed case-insensitively.
    /// </summary>
    [ConfigurationCollection(typeof(NamespaceRuleElement))]
    public sealed class NamespaceRuleElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// OrdinalIgnoreCase makes key matching ignore case, so add, remove and lookup treat "X"
        /// and "x" alike.
        /// </summary>
        public NamespaceRuleElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        protected override ConfigurationElement CreateNewElement()
        {
            return new NamespaceRuleElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((NamespaceRuleElement)element).Key;
        }
    }
}
