using System;
using System.Configuration;
using System.Text;
using CommonComponents.Configuration;
using CommonComponents.GenericHost;

namespace GARVANEX.Common.DB
{
    /// <summary>
    /// Represents class for working with database objects.
    /// </summary>
    public static class DBHelper
    {
        /// <summary>
        /// Represents default connection string.
        /// </summary>
        public const string DefaultConnectionStringName = "DefaultConnectionString";

        /// <summary>
        /// Gets connection string.
        /// </summary>
        /// <param name="connectionStringName">Represents connection string name.</param>
        /// <returns>Returns connection string.</returns>
        public static string GetConnectionString(string connectionStringName)
        {
            // The given name is tried first, then DefaultConnectionStringName; an empty value
            // counts as missing.
            string connectionString = GetConnectionStringInternal(connectionStringName);

            if (String.IsNullOrEmpty(connectionString))
            {
                connectionString = GetConnectionStringInternal(DefaultConnectionStringName);

                if (String.IsNullOrEmpty(connectionString))
                {
                    // Thrown only when neither name gives a non-empty string, and the message
                    // names both.
                    throw new InvalidOperationException("Не найдены элементы конфигурационной секции <connectionStrings> с именами " + connectionStringName + " или " + DefaultConnectionStringName);
                }
            }

            return connectionString;
        }

        /// <summary>
        /// Returns null when the section is missing or has no entry with that name, and lets the
        /// caller choose the fallback.
        /// </summary>
        private static string GetConnectionStringInternal(string connectionStringName)
        {
            ConnectionStringsSection section;

            // Always reads the default profile.
            if (Host.Services.Get<IConfigurationDataService>().TryGetSection<ConnectionStringsSection>(ProfileInfo.Default, out section))
            {
                ConnectionStringSettings settings = section.ConnectionStrings[connectionStringName];
                if (settings != null)
                {
                    return settings.ConnectionString;
                }
            }

            return null;
        }

        /// <summary>
        /// Makes object name.
        /// </summary>
        /// <param name="objectName">Represents database object name.</param>
        /// <returns>Returns database object name.</returns>
        public static string MakeObjectName(string objectName)
        {
            // Without a database key or schema the result is "dbo." plus objectName, for example
            // "dbo.Orders".
            return MakeObjectName((string)null, (string)null, objectName);
        }

        /// <summary>
        /// Makes object name.
        /// </summary>
        /// <param name="databaseNameKey">Represents database name key.</param>
        /// <param name="objectName">Represents database object name.</param>
        /// <returns>Returns database object name.</returns>
        public static string MakeObjectName(string databaseNameKey, string objectName)
        {
            // The database key is an appSettings key, not the database name itself.
            return MakeObjectName(databaseNameKey, (string)null, objectName);
        }

        /// <summary>
        /// Makes object name.
        /// </summary>
        /// <param name="databaseNameKey">Represents database name key.</param>
        /// <param name="schema">Represents database schema.</param>
        /// <param name="objectName">Represents database object name.</param>
        /// <returns>Returns database object name.</returns>
        public static string MakeObjectName(string databaseNameKey, string schema, string objectName)
        {
            // Builds "[database.]schema.object", for example key "Db" with value "Sales" and name
            // "Orders" gives "Sales.dbo.Orders".
            StringBuilder objectNameBuilder = new StringBuilder();

            AppSettingsSection section;
            // A key that is missing from configuration is skipped without an error, leaving only
            // the two-part name.
            if (!String.IsNullOrEmpty(databaseNameKey) && Host.Services.Get<IConfigurationDataService>().TryGetSection<AppSettingsSection>(ProfileInfo.Default, out section))
            {
                KeyValueConfigurationElement setting = section.Settings[databaseNameKey];
                if (setting != null)
                {
                    objectNameBuilder.Append(setting.Value);
                    objectNameBuilder.Append(".");
                }
            }

            // An empty schema is treated the same as null and falls back to "dbo".
            if (!String.IsNullOrEmpty(schema))
            {
                objectNameBuilder.Append(schema);
                objectNameBuilder.Append(".");
            }
            else
            {
                objectNameBuilder.Append("dbo.");
            }

            // Parts are appended without brackets or escaping, so names with special characters
            // must be quoted by the caller.
            objectNameBuilder.Append(objectName);

            return objectNameBuilder.ToString();
        }
    }
}
