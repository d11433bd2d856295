using System.Configuration;
using System.Data.SqlClient;

namespace CommonComponents.Dal.Configuration
{
	/// <summary>
	/// Класс, представляющий определение элемента "databasesConfigurationSection" 
	/// конфигурационной секции "configuration" файла "CommonComponents.Dal.config".
	/// </summary>
	/// <remarks>
	/// Типизированный обработчик секции конфигурации CommonComponents.Dal.config.
	/// </remarks>
	public sealed class DatabasesConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// With an empty property name and IsDefaultCollection, the database elements sit directly
		/// inside the section, not under a wrapper element.
		/// </summary>
		private static readonly ConfigurationProperty _propItemSettings = new ConfigurationProperty(null,typeof(DatabaseSettingsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
		private static ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();

		static DatabasesConfigurationSection()
		{
			_properties.Add(_propItemSettings);
		}

		protected override object GetRuntimeObject()
		{
			// After SetReadOnly, any attempt to change the section at runtime throws.
			SetReadOnly();	// make sure that this config section cannot be edited at runtime
			return this;
		}

		[ConfigurationProperty("", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
		public DatabaseSettingsCollection DatabaseSettings
		{
			get { return (DatabaseSettingsCollection)base[_propItemSettings]; }
		}


		protected override ConfigurationPropertyCollection Properties
		{
			get
			{
				return _properties;
			}
		}

	}


}
