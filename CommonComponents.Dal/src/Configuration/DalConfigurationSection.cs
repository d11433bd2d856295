using System.Configuration;

namespace CommonComponents.Dal.Configuration
{
    /// <summary>
    /// Секция "CommonComponents.Dal": модули DAL (элементы "module") со схемами и объектами и их соединениями.
    /// </summary>
    public sealed class DalConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ModuleSettingsCollection Modules
        {
            get { return (ModuleSettingsCollection)base[""]; }
        }
    }

    /// <summary>
    /// Модули DAL по имени.
    /// </summary>
    public sealed class ModuleSettingsCollection : ConfigurationElementCollection
    {
        public ModuleSettingsCollection() { AddElementName = "module"; }

        protected override ConfigurationElement CreateNewElement() { return new ModuleSettings(); }

        protected override object GetElementKey(ConfigurationElement element) { return ((ModuleSettings)element).Key; }
    }

    /// <summary>
    /// Схема модуля DAL с её объектами.
    /// </summary>
    public sealed class SchemaSettings : DalConfigurationElement
    {
        [ConfigurationProperty("objects")]
        public ObjectSettingsCollection Objects
        {
            get { return (ObjectSettingsCollection)base["objects"]; }
        }
    }

    /// <summary>
    /// Схемы модуля DAL по имени.
    /// </summary>
    public sealed class SchemaSettingsCollection : ConfigurationElementCollection
    {
        public SchemaSettingsCollection() { AddElementName = "schema"; }

        protected override ConfigurationElement CreateNewElement() { return new SchemaSettings(); }

        protected override object GetElementKey(ConfigurationElement element) { return ((SchemaSettings)element).Key; }
    }

    /// <summary>
    /// Объект схемы DAL.
    /// </summary>
    public sealed class ObjectSettings : DalConfigurationElement
    {
    }

    /// <summary>
    /// Объекты схемы DAL по имени.
    /// </summary>
    public sealed class ObjectSettingsCollection : ConfigurationElementCollection
    {
        public ObjectSettingsCollection() { AddElementName = "object"; }

        protected override ConfigurationElement CreateNewElement() { return new ObjectSettings(); }

        protected override object GetElementKey(ConfigurationElement element) { return ((ObjectSettings)element).Key; }
    }

    /// <summary>
    /// Дополнительные соединения элемента DAL по имени.
    /// </summary>
    public sealed class DalConfigurationElementConnectionsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() { return new ConnectionSettings(); }

        protected override object GetElementKey(ConfigurationElement element) { return ((ConnectionSettings)element).Name; }
    }

    /// <summary>
    /// Псевдонимы БД; псевдоним, которого нет в секции, ищется среди строк соединения (connectionStrings).
    /// </summary>
    public sealed class DatabaseSettingsCollection : ConfigurationElementCollection
    {
        public new DatabaseSettings this[string aliasName]
        {
            get
            {
                DatabaseSettings settings = (DatabaseSettings)BaseGet(aliasName);
                if (settings != null)
                    return settings;
                ConnectionStringSettings connectionString = ConfigurationManager.ConnectionStrings[aliasName];
                return connectionString == null ? null : new DatabaseSettings(connectionString);
            }
        }

        protected override ConfigurationElement CreateNewElement() { return new DatabaseSettings(); }

        protected override object GetElementKey(ConfigurationElement element) { return ((DatabaseSettings)element).GetKey(); }
    }
}
