using System.Configuration;
using System.Data.SqlClient;

namespace CommonComponents.Dal.Configuration
{
	/// <summary>
	/// Класс, представляющий определение элемента "connectionSetting" 
    /// конфигурационной секции "CommonComponents.Dal" файла "CommonComponents.Dal.config".
    /// Используется, когда требуется использовать строку соединения для выполнения 
    /// каких-либо действий.
    /// </summary>
    public sealed class ConnectionSettings : ConfigurationElement
    {
		private static DatabasesConfigurationSection databasesSection;

		private static ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();

		private static readonly ConfigurationProperty _propName = new ConfigurationProperty("name", typeof(string));
		private static readonly ConfigurationProperty _propDatabaseAliasName = new ConfigurationProperty("aliasname", typeof(string));
		private static readonly ConfigurationProperty _propConnectionString = new ConfigurationProperty("connectionString", typeof(string));
		private static readonly ConfigurationProperty _propApplicationName = new ConfigurationProperty("applicationName", typeof(string));

		static ConnectionSettings()
		{
			// Add all properties to _properties collection
			_properties.Add(_propName);
			_properties.Add(_propDatabaseAliasName);
			_properties.Add(_propConnectionString);
			_properties.Add(_propApplicationName);
		}

		/// <summary>
		/// Аттрибут name - имя соединения
		/// </summary>
		[ConfigurationProperty("name", Options = ConfigurationPropertyOptions.None)]
		public string Name
		{
			get { return (string)base[_propName]; }
			set { base[_propName] = value; }
		}

		/// <summary>
		/// Аттрибут databaseAliasName - ссылка на имя псевдонима БД
		/// </summary>
		[ConfigurationProperty("aliasname", Options=ConfigurationPropertyOptions.None)]
		public string DatabaseAliasNameAttribute
		{
			get { return (string)base[_propDatabaseAliasName]; }
			set { base[_propDatabaseAliasName] = value; }
		}

		/// <summary>
		/// Аттрибут connectionString - перечень элементов строки подключения БД
		/// </summary>
		[ConfigurationProperty("connectionString", Options = ConfigurationPropertyOptions.None, DefaultValue = null)]
		public string ConnectionStringAttribute
		{
			get { return (string)base[_propConnectionString]; }
			set { base[_propConnectionString] = value; }
		}

		/// <summary>
		/// Аттрибут applicationName - имя приложения
		/// </summary>
		[ConfigurationProperty("applicationName", Options = ConfigurationPropertyOptions.None)]
		public string ApplicationNameAttribute
		{
			get { return (string)base[_propApplicationName]; }
			set { base[_propApplicationName] = value; }
		}
		
		/// <summary>
		/// Возвращает построитель соединений, предварительно заполненный значениями по умолчанию
		/// </summary>
		/// <returns>Построитель строки соединения</returns>
		public SqlConnectionStringBuilder GetConnectionBuilder()
		{
			// A literal connection string, if any, forms the base. Alias and application name
			// values are applied on top of it.
			SqlConnectionStringBuilder builder = ConnectionStringAttribute != null ? new SqlConnectionStringBuilder(ConnectionStringAttribute) : new SqlConnectionStringBuilder();
			this.FillPartConnectionString(builder);
			return builder;
		}

		/// <summary>
		/// Заполняет построитель соединений
		/// </summary>
		public void FillPartConnectionString(SqlConnectionStringBuilder builder)
		{
			// A non-empty alias takes priority: its database settings fill the builder and
			// override matching keys from connectionString.
			if (!string.IsNullOrEmpty(this.DatabaseAliasNameAttribute))
			{
				DatabaseSettings database = DalConfigurationLoader.DatabasesConfiguration.DatabaseSettings[this.DatabaseAliasNameAttribute];
				// An alias that is not declared in the databases section fails at read time.
				if (database == null)
					throw new ConfigurationErrorsException("Required database alias is not declared. Alias name: " + this.DatabaseAliasNameAttribute);
				database.FillPartConnectionString(builder);
			}
			else if (this.ConnectionStringAttribute == null)
			{
				// At least one of aliasname or connectionString is required. An empty
				// connectionString counts as declared here, and an empty aliasname does not.
				throw new ConfigurationErrorsException("Dal configuration is not valid. Atribute aliasname or connectionString must be declared.");
			}
			// The application name overrides any Application Name taken from the connection string
			// or the alias.
			if (!string.IsNullOrEmpty(this.ApplicationNameAttribute))
			{
				builder.ApplicationName = this.ApplicationNameAttribute;
			}
		}

		/// <summary>
		/// Возвращает часть строки соединения
		/// </summary>
		/// <returns>Текстовая строка</returns>
		public string GetConnectionStringPart()
		{
			return this.GetConnectionBuilder().ConnectionString;
		}
		
		/// <summary>
		/// Строка подключения
		/// </summary>
		public string ConnectionString
		{
			// The string is rebuilt and the alias looked up again on every read, so each access
			// hits the configuration and can throw.
			get { return this.GetConnectionStringPart(); }
		}
		/// <summary>
		/// Объект synchronization
		/// </summary>
		private object locker = new object();
    }

}
