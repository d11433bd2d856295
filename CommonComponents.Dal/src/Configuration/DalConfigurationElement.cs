/*
 * Defines a configuration element with a name, a nested "connection" element, a "useCounters" flag
 * and a default "connections" collection. Each of these is read and written through the base
 * indexer, keyed by a static ConfigurationProperty descriptor. The static constructor puts the
 * four descriptors into one protected static collection, and derived types add their own
 * descriptors to it from their static constructors, so every type in the hierarchy shares one
 * list.
 */
using System;
using System.Configuration;

namespace CommonComponents.Dal.Configuration
{
    /// <summary>
    /// Описывает базовый конфигурационный элемент для использования в коллекциях элементов конфигурационного элемента more.
    /// </summary>
    /// <remarks>
    /// Наследует System.Configuration.ConfigurationElement.
    /// </remarks>
    public class DalConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// A single object shared by this class and all derived classes. Once ModuleSettings has
        /// been initialized and added "schemas", the collection holds five entries for every type
        /// that reads it.
        /// </summary>
        protected static ConfigurationPropertyCollection propertiesCollection;

        private static readonly ConfigurationProperty propName = new ConfigurationProperty("name", typeof(string), null, ConfigurationPropertyOptions.None);
        private static readonly ConfigurationProperty propConnection = new ConfigurationProperty("connection", typeof(ConnectionSettings), null, ConfigurationPropertyOptions.None);
        private static readonly ConfigurationProperty propUseCounters = new ConfigurationProperty("useCounters", typeof(bool));
        private static readonly ConfigurationProperty propConnectionsCollection = new ConfigurationProperty("connections", typeof(DalConfigurationElementConnectionsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);

        /// <summary>
        /// Runs once, before any static member is first used, so a derived static constructor that
        /// reads propertiesCollection always finds these four entries in place.
        /// </summary>
        static DalConfigurationElement()
        {
            propertiesCollection = new ConfigurationPropertyCollection();
            propertiesCollection.Add(propName);
            propertiesCollection.Add(propConnection);
            propertiesCollection.Add(propUseCounters);            
            propertiesCollection.Add(propConnectionsCollection);
        }


        /// <summary>
        /// Returns the same value as Name, so two elements with equal names yield equal keys.
        /// </summary>
        internal String Key
        {
            get
            {
                return Name;
            }
        }
            


        [ConfigurationProperty("name")]
            public String Name
            {                
                get
                { 
                    return (String)base[propName]; 
                }
                set 
                { 
                    base[propName] = value; 
                }
            }
        
        /// <summary>
        /// Has no setter, so the nested element is read from the "connection" child element and
        /// returned by reference.
        /// </summary>
        [ConfigurationProperty("connection")]
            public ConnectionSettings Connection
            {
                get
                {
                    return (ConnectionSettings)base[propConnection];
                }
            }


        [ConfigurationProperty("useCounters", Options = ConfigurationPropertyOptions.None)]
            public bool UseCounters
            {
                get
                {
                    return (bool)base[propUseCounters];
                }
                set
                {
                    base[propUseCounters] = value;
                }
            }

        /// <summary>
        /// Marked as the default collection, so its items may appear directly inside the element
        /// without a "connections" wrapper.
        /// </summary>
        [ConfigurationProperty("connections", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
            public DalConfigurationElementConnectionsCollection Connections
            {
                get
                {
                    return (DalConfigurationElementConnectionsCollection)base[propConnectionsCollection];
                }
            }      

    }
}
