using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace GARVANEX.Common.Configuration {
	/// <summary>
	/// Wraps a loaded System.Configuration.Configuration and finds sections of a given type
	/// anywhere in its group tree.
	/// </summary>
	public class ConfigurationWrapper {
		#region Private Fields

		/// <summary> Имя файла конфигурации. </summary>
		private string _configurationFileName;

		/// <summary> Конфигурация. </summary>
		private System.Configuration.Configuration _configuration;

		/// <summary> Обёртка корневой группы конфигурации. </summary>
		private ConfigurationSectionGroupWrapper<ConfigurationSectionGroup> _rootGroupWrapper;

		#endregion

		#region Constructors

		/// <summary> Конструктор по умолчанию. </summary>
		public ConfigurationWrapper() : this(System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) { }

		/// <summary> Конструктор. </summary>
		public ConfigurationWrapper(string configurationFileName) {
			_configurationFileName = configurationFileName;
			var configFile = new ExeConfigurationFileMap {
				ExeConfigFilename = _configurationFileName
			};
			// The file is opened as a mapped exe configuration, so it does not need to be the
			// application's own config.
			_configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
		}

		/// <summary>
		/// configuration must not be null, since FilePath is read from it straight away.
		/// </summary>
		public ConfigurationWrapper(System.Configuration.Configuration configuration) {
			_configurationFileName = configuration.FilePath;
			_configuration = configuration;
		}

		#endregion

		#region Properties

		/// <summary> Объект конфигурации. </summary>
		public System.Configuration.Configuration Configuration { get { return _configuration; } }

		/// <summary> Имеет ли конфигурация файл. </summary>
		public bool HasFile { get { return _configuration.HasFile; } }

		#endregion

		#region Methods

		///<remarks>Обеспечивает потокобезопасность инициализации корневой группы.</remarks>
		private object _rootGroupWrapper_lock = new object();

		/// <summary> Получить корневую обёртку конфигурации. </summary>
		/// <returns> Обёртка корневой группы конфигурации. </returns>
		public ConfigurationSectionGroupWrapper<ConfigurationSectionGroup> GetRootGroupWrapper() {
			// Double-checked locking: the wrapper is created once even when the first calls come
			// from several threads.
			if (_rootGroupWrapper == null) {
				  lock (_rootGroupWrapper_lock) {
					  if (_rootGroupWrapper == null) {
						  _rootGroupWrapper = new ConfigurationSectionGroupWrapper<ConfigurationSectionGroup>(_configuration.RootSectionGroup);
					  }
				  }
			}
			return _rootGroupWrapper;
		}

		/// <summary> Получить секцию в указанном типе. </summary>
		/// <typeparam name="TSection"> Тип получаемой секции. </typeparam>
		/// <returns> Секция. </returns>
		public TSection GetSection<TSection>() where TSection : ConfigurationSection {
			// Single throws when there are no matching sections or more than one.
			return this.GetSectionList<TSection>().Single();
		}

		/// <summary> Получить секцию указанного типа удовлетворяющую указанным условиям. </summary>
		/// <typeparam name="TSection"> Тип получаемой секции. </typeparam>
		/// <param name="predicate"> Условие, посредством которого осуществляется поиск. </param>
		/// <returns> Секция указанного типа. </returns>
		public TSection GetSection<TSection>(System.Predicate<TSection> predicate) where TSection : ConfigurationSection {
			return this.GetSectionList<TSection>(predicate).Single();
		}

		/// <summary> Получить список секций указанного типа. </summary>
		/// <typeparam name="TSection"> Тип получаемых секций. </typeparam>
		/// <returns> Список секций указанного типа. </returns>
		public IList<TSection> GetSectionList<TSection>() where TSection : ConfigurationSection {
			// A null predicate means every section of the type is returned.
			return this.GetRootGroupWrapper().GetSectionList<TSection>(null);
		}

		/// <summary> Получить список секций указанного типа удовлетворяющих указанным условиям. </summary>
		/// <typeparam name="TSection"> Тип секций. </typeparam>
		/// <param name="predicate"> Условие, посредством которого осуществляется поиск. </param>
		/// <returns> Список секций указанного типа. </returns>
		public IList<TSection> GetSectionList<TSection>(System.Predicate<TSection> predicate) where TSection : ConfigurationSection {
			return this.GetRootGroupWrapper().GetSectionList(predicate);
		}

		/// <summary> Возвращает секцию в указанном типе, если найдена только одна. </summary>
		/// <typeparam name="TSection"> Тип секции. </typeparam>
		/// <param name="section"> Секция. </param>
		/// <returns> Признак попытки получения. </returns>
		public bool TryGetSection<TSection>(out TSection section) where TSection : ConfigurationSection {
			var sectionList = this.GetSectionList<TSection>();
			// Zero or several matches both give null and false, unlike GetSection, which throws.
			section = (sectionList.Count == 1) ? sectionList.First() : null;
			return section != null;
		}

		/// <summary> Возвращает секцию в указанном типе, если найдена только одна, удовлетворяющая указанному условию. </summary>
		/// <typeparam name="TSection"> Тип секции. </typeparam>
		/// <param name="predicate"> Условие, посредством которого осуществляется поиск. </param>
		/// <param name="section"> Секция. </param>
		/// <returns> Признак попытки получения. </returns>
		public bool TryGetSection<TSection>(System.Predicate<TSection> predicate, out TSection section) where TSection : ConfigurationSection {
			var sectionList = this.GetSectionList<TSection>(predicate);
			section = (sectionList.Count == 1) ? sectionList.First() : null;
			return section != null;
		}


		#endregion
	}
}
