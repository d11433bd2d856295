/*
 * Holds a list of SqlUniproviderNamedConfigElement entries for a configuration section, keyed by
 * Name, with name lookups ignoring case under the current culture. The configuration system calls
 * CreateNewElement to build each entry it reads and GetElementKey to file it. The public indexers
 * and the Add and Remove members wrap the protected Base methods, so callers get typed elements
 * without casting.
 */
using System;
using System.Configuration;

namespace GARVANEX.ThesAccess.Config.SqlUniprovider
{
    public sealed class SqlUniproviderNamedConfigElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Key comparison ignores case, so "Main" and "main" count as the same entry.
        /// </summary>
        public SqlUniproviderNamedConfigElementCollection()
            : base(StringComparer.CurrentCultureIgnoreCase)
        {
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new SqlUniproviderNamedConfigElement();
        }

        /// <summary>
        /// Rejects null with ArgumentNullException and any other element type with
        /// ArgumentException; the returned Name is the key used for lookup and removal.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            SqlUniproviderNamedConfigElement item = element as SqlUniproviderNamedConfigElement;

            if (item == null)
            {
                throw new ArgumentException("element");
            }

            return item.Name;
        }

        protected override void BaseAdd(
            ConfigurationElement item)
        {
            // Passing false for throwIfExists means adding a name that is already present does not
            // throw.
            BaseAdd(item, false);
        }

        public SqlUniproviderNamedConfigElement this[int index]
        {
            get
            {
                return (SqlUniproviderNamedConfigElement)BaseGet(index);
            }
            set
            {
                // Removing the old entry first lets the new value take its position instead of
                // pushing the old one to index + 1.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        new public SqlUniproviderNamedConfigElement this[string Name]
        {
            get
            {
                return (SqlUniproviderNamedConfigElement)BaseGet(Name);
            }
        }

        public int IndexOf(SqlUniproviderNamedConfigElement item)
        {
            return BaseIndexOf(item);
        }

        public void Add(SqlUniproviderNamedConfigElement item)
        {
            BaseAdd(item);
        }

        public void Remove(SqlUniproviderNamedConfigElement item)
        {
            // An item not in the collection is ignored; a found item is removed by its Name key.
            if (BaseIndexOf(item) >= 0)
            {
                BaseRemove(item.Name);
            }
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Remove(string name)
        {
            base.BaseRemove(name);
        }

        public void Clear()
        {
            BaseClear();
        }
    }
}
