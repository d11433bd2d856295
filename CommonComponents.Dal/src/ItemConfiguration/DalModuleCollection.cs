/*
 * Builds a keyed list of DAL modules from the configured module settings, wrapping each entry in a
 * DalModule and indexing it by that module's Name.
 */
using System;
using System.Collections.ObjectModel;
using CommonComponents.Dal.Configuration;
using CommonComponents.Configuration;

namespace CommonComponents.Dal.ItemConfiguration
{         
    class DalModuleCollection : KeyedCollection<String, DalModule>
    {
        public DalModuleCollection()
            : base()
        {
        }

        public DalModuleCollection(ModuleSettingsCollection modules)
            : this()
        {
            // Entries are added in configuration order, and KeyedCollection.Add throws
            // ArgumentException when two modules produce the same name.
            foreach (ModuleSettings item in modules)
            {
                this.Add(new DalModule(item));
            }            
        }

        /// <summary>
        /// Keys compare with the default string comparer, so lookups by name are case-sensitive.
        /// </summary>
        protected override string GetKeyForItem(DalModule item)
        {
            return item.Name;
        }
    }
}
