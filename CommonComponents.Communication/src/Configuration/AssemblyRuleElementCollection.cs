/*
 * Provides a typed, case-insensitively keyed collection of AssemblyRuleElement entries for the
 * .NET configuration system, and wraps the base collection's protected add, remove and lookup
 * members in AssemblyRuleElement-typed calls. Each entry's key is its Key property. Both Add and
 * the positional setter go through the BaseAdd override, where an index of -1 means append.
 */
using System;
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    [ConfigurationCollection(typeof(AssemblyRuleElement))]
    public sealed class AssemblyRuleElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Static and left empty, so the collection declares no configuration attributes of its
        /// own; Properties returns this shared instance.
        /// </summary>
        private static ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();
        /// <summary>
        /// With an ordinal case-insensitive comparer, keys such as "Rule" and "RULE" name the same
        /// entry.
        /// </summary>
        public AssemblyRuleElementCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        public void Add(AssemblyRuleElement settings)
        {
            base.BaseAdd(settings);
        }

        protected override void BaseAdd(int index, ConfigurationElement element)
        {
            // An index of -1 appends, and passing false stops an existing key from raising an
            // exception.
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
            return new AssemblyRuleElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((AssemblyRuleElement)element).Key;
        }

        public int IndexOf(AssemblyRuleElement settings)
        {
            return base.BaseIndexOf(settings);
        }

        public void Remove(AssemblyRuleElement settings)
        {
            // The element must be found first; it is then removed by its Key rather than by
            // position.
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

        public new AssemblyRuleElement this[String name]
        {
            get { return (AssemblyRuleElement)base.BaseGet(name); }
        }

        public AssemblyRuleElement this[int index]
        {
            get { return (AssemblyRuleElement)base.BaseGet(index); }
            set
            {
                // The old entry at this position is removed first, so the new value takes the same
                // slot instead of shifting the rest.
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
