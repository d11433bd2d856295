/*
 * Builds a keyed list of DAL objects from the configured object settings, wrapping each entry in a
 * DalObject and indexing it by that object's Name.
 */
using System;
using System.Collections.ObjectModel;
using CommonComponents.Dal.Configuration;
using CommonComponents.Configuration;

namespace CommonComponents.Dal.ItemConfiguration
{           
    class DalObjectCollection : KeyedCollection<String, DalObject>
    {
        public DalObjectCollection()
            : base()
        {
        }

        public DalObjectCollection(ObjectSettingsCollection objects)
            : this()
        {
            // Entries are added in configuration order, and a second object with an already used
            // name makes Add throw ArgumentException.
            foreach (ObjectSettings item in objects)
            {
                this.Add(new DalObject(item));
            }            
        }

        /// <summary>
        /// Keys compare with the default string comparer, so lookups by name are case-sensitive.
        /// </summary>
        protected override string GetKeyForItem(DalObject item)
        {
            return item.Name;
        }
    }
    
}
