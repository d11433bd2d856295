/*
 * Extends the base DAL element with a default "schemas" collection of schema settings, registering
 * its descriptor in the base class's shared static property list.
 */
using System.Configuration;
using CommonComponents.Configuration;

namespace CommonComponents.Dal.Configuration
{
    /// <summary>
    /// Описывает конфигурационный элемент настроек соединения с БД.
    /// </summary>		    
    /// <remarks>
    /// Наследует базовый класс DalConfigurationElement.
    /// </remarks>	    
    public sealed class ModuleSettings : DalConfigurationElement
    {        
        /// <summary>
        /// Descriptor for the nested schema collection, which the Schemas getter reads through the
        /// base indexer.
        /// </summary>
        private static readonly ConfigurationProperty propSchemasCollection = new ConfigurationProperty("schemas", typeof(SchemaSettingsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);        
        
        /// <summary>
        /// Reading the inherited static field triggers the base type initializer first, so the list
        /// already holds the four base entries when "schemas" is added.
        /// </summary>
        static ModuleSettings()
        {       
            propertiesCollection.Add(propSchemasCollection);
        }

        [ConfigurationProperty("schemas", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
            public SchemaSettingsCollection Schemas
            {                
                get
                { 
                    return (SchemaSettingsCollection)base[propSchemasCollection]; 
                }                
            }              
    }
}
