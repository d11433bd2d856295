/*
 * Lets System.Configuration read a list of ContractRuleElement entries. Each parsed entry is built
 * by CreateNewElement and filed under the Key that GetElementKey reads from it.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Collection of <see cref="ContractRuleElement"/> items, keyed case-insensitively.
    /// </summary>
    [ConfigurationCollection(typeof(ContractRuleElement))]
    public sealed class ContractRuleElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// OrdinalIgnoreCase makes keys that differ only in letter case name the same entry.
        /// </summary>
        public ContractRuleElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ContractRuleElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ContractRuleElement)element).Key;
        }
    }
}
