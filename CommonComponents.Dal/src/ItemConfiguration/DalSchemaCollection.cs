/*
 * Builds a keyed list of DAL schemas from the configured schema settings, wrapping each entry in a
 * DalSchema and indexing it by that schema's Name.
 */
using System;
using System.Collections.ObjectModel;
using CommonComponents.Dal.Configuration;
using CommonComponents.Configuration;

namespace CommonComponents.Dal.ItemConfiguration
{
    class DalSchemaCollection : KeyedCollection<String, DalSchema>
    {
        public DalSchemaCollection()
            : base()
        {
        }

        public DalSchemaCollection(SchemaSettingsCollection Schemas)
            : this()
        {
            // Entries are added in configuration order, and a duplicate schema name makes Add
            // throw ArgumentException.
            foreach (SchemaSettings item in Schemas)
            {
                this.Add(new DalSchema(item));
            }            
        }

        /// <summary>
        /// Keys compare with the default string comparer, so lookups by name are case-sensitive.
        /// </summary>
        protected override string GetKeyForItem(DalSchema item)
        {
            return item.Name;
        }
    }
}
