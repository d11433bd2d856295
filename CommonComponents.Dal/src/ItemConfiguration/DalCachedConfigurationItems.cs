/*
 * Builds a cached tree of data-access configuration (module, then its schemas, then their
 * objects), each level holding a DalItemConfiguration with a default connection taken from its
 * settings. A lookup starts at a DalModule and walks down by the schema and object names of a
 * ReadOnlyDalObjectName, returning the deepest level that has an entry and falling back to the
 * nearest enclosing level otherwise. All levels share DalNamedItem, which keys names by their
 * bracketed form so collections can match them. The tree is built once in the constructors and is
 * only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Collections.ObjectModel;

using CommonComponents.Dal.Configuration;

namespace CommonComponents.Dal.ItemConfiguration
{
    internal class DalNamedItem
    {
        private string formatedName;
        private string name;

        /// <summary>
        /// Base for every named level; the name is required and fixed after construction because
        /// the setter is private.
        /// </summary>
        public DalNamedItem(string name)
        {
            // An empty name is rejected as well as null, both with ArgumentNullException.
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            this.Name = name;            
        }

        public string Name 
        { 
            get
            {
                return name;
            }
            private set
            {
                this.name = value;
                // The bracketed form is cached once per assignment; "Orders" is stored as
                // "[Orders]".
                this.formatedName = string.Format("[{0}]", value);
            }
        }

        /// <summary>
        /// Returns the cached bracketed form rather than rebuilding it, so repeated calls cost
        /// nothing.
        /// </summary>
        public string GetFormatedName()
        {
            return formatedName;
        }
                

        public override string ToString()
        {
            return this.formatedName;
        }

        public override bool Equals(object obj)
        {
            // Equality compares the bracketed string with the other object, so a DalNamedItem
            // equals the string "[Orders]" and any DalNamedItem with the same name.
            DalNamedItem other = obj as DalNamedItem;
            if (other != null)
                return this.formatedName.Equals(other.formatedName);
            return this.formatedName.Equals(obj);
        }

        /// <summary>
        /// Hashes the same bracketed string that Equals compares, so two items with one name land
        /// in the same hash bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return this.formatedName.GetHashCode();
        }
    }

    /// <summary>
    /// Leaf level of the tree: it has no children, so its configuration is the final answer for any
    /// lookup that reaches it.
    /// </summary>
    internal class DalObject : DalNamedItem
    {
        DalItemConfiguration configuration;

        public DalObject(String name, DalItemConfiguration configuration)
            :base(name)
        {            
            this.configuration = configuration;            
        }

        public DalObject(ObjectSettings settings)
            :base(settings.Name)
        {
            // Runs after the base constructor, which has already thrown for a null or empty name,
            // so this check never fires for a null name.
            if (settings.Name == null)
                throw new ArgumentNullException("settings.Name");

            if (settings.Connection == null)
                throw new ArgumentNullException("settings.Connection");

             configuration = new DalItemConfiguration(settings.Name, settings);
        }

        internal DalItemConfiguration Configuration
        {
            get { return this.configuration; }
        }             

        /// <summary>
        /// The argument is not used; reaching this level already means the object name matched.
        /// </summary>
        public DalItemConfiguration GetConfiguration(ReadOnlyDalObjectName dalObject)
        {
            return this.configuration;
        }  

    }

    internal class DalSchema : DalNamedItem
    {
        DalItemConfiguration configuration;
        DalObjectCollection objects;

        internal DalSchema(String name, DalItemConfiguration configuration)
            :base(name)
        {            
            this.configuration = configuration;
            this.objects = new DalObjectCollection();
        }

        /// <summary>
        /// Builds the schema and, recursively through DalObjectCollection, its object entries from
        /// the settings.
        /// </summary>
        internal DalSchema(SchemaSettings settings)
            :base(settings.Name)
        {
            if (settings.Name == null)
                throw new ArgumentNullException("settings.Name");

            if (settings.Connection == null)
                throw new ArgumentNullException("settings.Connection");
            
            configuration = new DalItemConfiguration(settings.Name, settings);

            // A null or empty Objects list still yields an empty collection, so GetConfiguration
            // can call Contains without a null check.
            if (settings.Objects != null && settings.Objects.Count>0)
            {
                objects = new DalObjectCollection(settings.Objects);
            }
            else
            {
                objects = new DalObjectCollection();
            }
        }

        internal DalItemConfiguration Configuration
        {
            get { return this.configuration; }
        }

        internal DalObjectCollection Objects
        {
            get { return this.objects; }
        }
                

        public DalItemConfiguration GetConfiguration(ReadOnlyDalObjectName dalObject)
        {
            // Lookup falls through levels: an object entry under the schema wins, otherwise the
            // schema's own settings apply.
            if (objects.Contains(dalObject.ObjectName))
            {
                return objects[dalObject.ObjectName].GetConfiguration(dalObject);
            }
            else
            {
                return configuration;
            }
        }                  
    }

    internal class DalModule : DalNamedItem
    {
        DalItemConfiguration configuration;
        DalSchemaCollection schemas;

        public DalModule(String name, DalItemConfiguration configuration)
            :base(name)
        {            
            this.configuration = configuration;
            this.schemas = new DalSchemaCollection();
        }

        /// <summary>
        /// Top of the tree: the schemas from the settings become child entries, and the module's
        /// own settings become the fallback configuration.
        /// </summary>
        public DalModule(ModuleSettings settings)
            : base(settings.Name)
        {
            if (settings.Name == null)
                throw new ArgumentNullException("settings.Name");

            if (settings.Connection == null)
                throw new ArgumentNullException("settings.Connection");

            configuration = new DalItemConfiguration(settings.Name, settings);           

            // As with schemas, a missing or empty Schemas list gives an empty collection rather
            // than null.
            if (settings.Schemas != null && settings.Schemas.Count > 0)
            {
                schemas = new DalSchemaCollection(settings.Schemas);
            }
            else
            {
                schemas = new DalSchemaCollection();
            }
        }

        internal DalItemConfiguration Configuration
        {
            get { return this.configuration; }
        }

        internal DalSchemaCollection Schemas
        {
            get { return this.schemas; }
        }

        /// <summary>
        /// Trace for schema "Sales" and object "Orders": if "Sales" is present, the schema looks
        /// for "Orders" and returns that object's configuration if it is present, else its own; if
        /// "Sales" is absent, the module's configuration is returned and the object name is never
        /// checked.
        /// </summary>
        public DalItemConfiguration GetConfiguration(ReadOnlyDalObjectName dalObject)
        {
            // A schema without a matching entry falls back to the module's own settings.
            if (schemas.Contains(dalObject.SchemaName))
            {
                return schemas[dalObject.SchemaName].GetConfiguration(dalObject);
            }
            else
            {
                return configuration;
            }
        }                    
    }
       

    /// <summary>
    /// Объект кэшированной конфигурации, содержащий информацию о соединении.
    /// </summary>    
    internal sealed class DalItemConfiguration : DalNamedItem
    {        
        /// <summary>
        /// Main connection named after this item; ConnectionString and Alias read from it.
        /// </summary>
        private DalItemConnection defaultConnection;
        /// <summary>
        /// Read-only wrapper over the connections list, created once in each constructor so callers
        /// see the list but cannot add to it.
        /// </summary>
        private ReadOnlyCollection<DalItemConnection> roConnections;

        private List<DalItemConnection> connections = new List<DalItemConnection>();

        /// <summary>
        /// Sets up only the empty read-only view; no default connection is assigned in this
        /// constructor.
        /// </summary>
        public DalItemConfiguration(String name)
            : base(name)
        {
            roConnections = connections.AsReadOnly();
        }

        internal DalItemConfiguration(String name, ConnectionSettings settings)
            : base(name)
        {
            // Only a default connection is set here; the extra connections list stays empty.
            defaultConnection = new DalItemConnection(name, settings.Name, settings.DatabaseAliasNameAttribute, settings.ConnectionString);

            roConnections = connections.AsReadOnly();
        }

        internal DalItemConfiguration(String name, DalConfigurationElement configElement)
            : base(name)
        {
            if (configElement == null)
                throw new ArgumentNullException("configElement");

            // The default connection comes from the element's single Connection entry and takes
            // this item's name.
            defaultConnection = new DalItemConnection(name, configElement.Connection.Name, configElement.Connection.DatabaseAliasNameAttribute, configElement.Connection.ConnectionString);
    
            // Extra connections are added in the order the element lists them, before the
            // read-only view is built.
            foreach (ConnectionSettings node in configElement.Connections)
            {      
                // Each extra connection is named by its alias, not by the element name.
                connections.Add(new DalItemConnection(node.DatabaseAliasNameAttribute, node.Name, node.DatabaseAliasNameAttribute, node.ConnectionString));
            }

            roConnections = connections.AsReadOnly();
        }

        /// <summary>
        /// Returns the same wrapper on every call; it reflects the list filled in the constructor.
        /// </summary>
        public ReadOnlyCollection<DalItemConnection> GetAdvConnections()
        {
            return roConnections;
        }

        /// <summary>
        /// Both this and Alias pass straight through to the default connection and keep no copy of
        /// their own.
        /// </summary>
        public String ConnectionString
        {
            get
            {
                return defaultConnection.ConnectionString;
            }            
        }

        public String Alias
        {
            get
            {
                return defaultConnection.Alias;
            }            
        }

        public bool Expired
        {
            get
            {
                // Cached configuration never expires, so it is kept until reloaded.
                return false;
            }            
        }
    }
}
