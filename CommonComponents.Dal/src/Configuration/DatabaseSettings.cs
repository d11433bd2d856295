/*
 * Holds the parameters for reaching one SQL Server database, either read from the attributes of a
 * configuration element or taken from a .NET connection-string entry by the internal constructor.
 * Both paths end in FillPartConnectionString, which GetConnectionBuilder and
 * GetConnectionStringPart call on a fresh builder. For a config-file element it writes only the
 * server, the database and integrated security. For a converted connection string it replaces the
 * builder's whole content with the stored string. GetKey exposes the alias, so keyed collections
 * of these elements are indexed by it.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;

using CommonComponents.Dal.Utility;

namespace CommonComponents.Dal.Configuration
{
    /// <summary>
    /// Описывает конфигурационный элемент настроек соединения с БД.
    /// </summary>		    
    /// <remarks>
    /// Наследует базовый класс ConfigurationElement.
    /// </remarks>	    
    /// <example>
    /// <code type="XML">
    /// <![CDATA[
    ///   <databaseConnections>
    ///     <runtime>
    ///       <connections>
    ///         <connection aliasname="DAL-DB0" datasource="localhost" initialcatalog="DB0" integratedsecurity="true" />      
    ///       </connections>            
    ///     </runtime>
    ///   </databaseConnections>
    /// ]]>
    /// </code>
    /// </example>
    public sealed class DatabaseSettings : ConfigurationElement, IKeyedElement<String>
    {
        private static ConfigurationPropertyCollection _properties;

        /// <summary>
        /// True only for instances built from ConnectionStringSettings. It switches
        /// FillPartConnectionString over to the stored full string, so keywords that have no
        /// attribute here are kept.
        /// </summary>
        private bool isNetConnectionString = false;
        /// <summary>
        /// A required key with a StringValidator of minimum length 1, so an empty alias fails
        /// validation.
        /// </summary>
        static readonly ConfigurationProperty _propAliasName = 
             new ConfigurationProperty("aliasname", typeof(string), null,
                              null, new StringValidator(1),
                              ConfigurationPropertyOptions.IsRequired |
                                    ConfigurationPropertyOptions.IsKey);
        static readonly ConfigurationProperty _propDataSource =
            new ConfigurationProperty("datasource", typeof(string), null,
                              ConfigurationPropertyOptions.IsRequired);
        static readonly ConfigurationProperty _propInitialCatalog =
            new ConfigurationProperty("initialcatalog", typeof(string), null,
                              ConfigurationPropertyOptions.IsRequired);
        /// <summary>
        /// Defaults to true when the attribute is omitted.
        /// </summary>
        static readonly ConfigurationProperty _propIntegratedSecurity =
            new ConfigurationProperty("integratedsecurity", typeof(bool), true);

        static DatabaseSettings()
        {
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propAliasName);
            _properties.Add(_propDataSource);
            _properties.Add(_propInitialCatalog);
            _properties.Add(_propIntegratedSecurity);
        }

        /// <summary>
        /// Set only by the internal constructor. It stays empty for config-file elements, and
        /// FillPartConnectionString never reads it for them.
        /// </summary>
        private String connectionString = String.Empty;

        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        public DatabaseSettings()
        { ;}

        /// <summary>
        /// For example, an entry named "Main" with "Data Source=srv;Initial Catalog=DB0;Integrated
        /// Security=True" gives AliasName "Main", DataSource "srv", InitialCatalog "DB0" and
        /// IntegratedSecurity true, and keeps the builder's normalized string for later use.
        /// </summary>
        internal DatabaseSettings(ConnectionStringSettings conStringSettings)
        {
            if (conStringSettings == null)
            {
                throw new ArgumentNullException("conStringSettings");
            }

            // A null or empty provider name is accepted as SqlClient, while any other provider
            // name stops the conversion.
            if (!String.IsNullOrEmpty(conStringSettings.ProviderName) &&
                conStringSettings.ProviderName != "System.Data.SqlClient")
            {
                throw new InvalidOperationException("Поддерживается только провайдер System.Data.SqlClient.");
            }

            this.isNetConnectionString = true;
            // The builder parses the string at this point, so a malformed connection string throws
            // before any property is set.
            SqlConnectionStringBuilder conBuilder = new SqlConnectionStringBuilder(conStringSettings.ConnectionString);

            this.AliasName = conStringSettings.Name;
            this.DataSource = conBuilder.DataSource;
            this.InitialCatalog = conBuilder.InitialCatalog;
            this.IntegratedSecurity = conBuilder.IntegratedSecurity;
            // Storing the builder's output keeps every keyword, such as a timeout or a pooling
            // option, that has no matching attribute on this element.
            this.connectionString = conBuilder.ConnectionString;
        }
        
        
        /// <summary>
        /// Возвращает или задает псевдоним соединения с СУБД.
        /// </summary>        
        [ConfigurationProperty("aliasname", Options=ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey)]
            public String AliasName
            {               
                get
                { 
                    return (String)base[_propAliasName]; 
                }
                set 
                {
                    base[_propAliasName] = value;                    
                }                
            }
        

        /// <summary>
        /// Возвращает или задает имя или сетевой адрес сервера SQL Server, для установки соединения.
        /// </summary>        
        [ConfigurationProperty("datasource")]
            public String DataSource
            {               
                get
                { 
                    return (String)base[_propDataSource]; 
                }
                set 
                {
                    base[_propDataSource] = value; 
                }                
            }
        

        /// <summary>
        /// Возвращает или задает имя базы данных для соединения с ней.
        /// </summary>        
        [ConfigurationProperty("initialcatalog")]
            public String InitialCatalog
            {                
                get
                { 
                    return (String)base[_propInitialCatalog]; 
                }
                set 
                {
                    base[_propInitialCatalog] = value; 
                }                
            }
        

        /// <summary>
        /// Возвращает или задает значение, показывающее должно ли использоваться соединение Windows Security для соединения.
        /// </summary>        
        [ConfigurationProperty("integratedsecurity")]
            public bool IntegratedSecurity
            {                
                get
                { 
                    return (bool)base[_propIntegratedSecurity]; 
                }
                set 
                {
                    base[_propIntegratedSecurity] = value; 
                }                
            }

        /// <summary>
        /// Возвращает объект SqlConnectionStringBuilder с параметрами соединения с СУБД.
        /// </summary>
        public SqlConnectionStringBuilder GetConnectionBuilder()
        {
            // A new builder starts empty, so the result holds only what FillPartConnectionString
            // writes into it.
            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();

            FillPartConnectionString(connBuilder);
            return connBuilder;                     
        }


        /// <summary>
        /// Заполняет параметры соединения с СУБД в объекте SqlConnectionStringBuilder.
        /// </summary>
        /// <param name="builder"> Строитель подключения к СУБД SQL.</param>
        public void FillPartConnectionString(SqlConnectionStringBuilder builder)
        {
            // For a converted entry the builder's content is replaced wholesale: Clear discards
            // whatever the caller set earlier, and the stored string is loaded in its place.
            if (this.isNetConnectionString)
            {
                builder.Clear();
                builder.ConnectionString = this.connectionString;
            }
            else
            {
                // A config-file element sets only these three keywords and leaves the caller's
                // other settings, such as an application name or a pooling flag, untouched, so
                // this method can complete a partly prepared builder.
                builder.IntegratedSecurity = IntegratedSecurity;
                builder.DataSource = DataSource;
                builder.InitialCatalog = InitialCatalog;
            }                 
        }

        /// <summary>
        /// Возвращает строку соединения с СУБД.
        /// </summary>
        public String GetConnectionStringPart()
        {
            // Goes through a fresh builder, so for a config-file element the string holds only
            // Data Source, Initial Catalog and Integrated Security.
            SqlConnectionStringBuilder connBuilder = GetConnectionBuilder();
            return  connBuilder.ConnectionString;
        }

        #region /// IKeyedElement Member ///

        /// <summary>
        /// Возвращает ключ класса.
        /// </summary>
        public String GetKey()
        {
            // The alias serves as the key, in line with its IsKey flag above.
            return AliasName;
        }
        #endregion
        }
}
