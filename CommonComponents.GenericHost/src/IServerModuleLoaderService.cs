#pragma warning disable 1591
using System.Collections.Generic;
using System.Reflection;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Сервис загрузки, и активации модулей сервиса.
	/// </summary>
	public interface IServerModuleLoaderService
	{
		/// <summary>
		/// Загружает модули из указанных в конфигурационном файле имен путей или сборок.
		/// </summary>
		/// <param name="modules">Данные о модулях, подлежащих загрузке.</param>
		void Load(params IServerModuleInfo[] modules);
		/// <summary>
		/// Загружает указанные сборки, и активирует сервисы из них.
		/// </summary>
		/// <param name="assemblies">Загружаемые сборки.</param>
		void Load(params Assembly[] assemblies);
		/// <summary>
		/// Загружает сборки из указанных путей, и активирует сервисы сервера из них.
		/// </summary>
		/// <param name="assemblies">Данные о путях, из которых загружаются сборки.</param>
		void Load(params AssemblyName[] assemblies);
		/// <summary>
		/// Возвращает данные обо всех загруженных модулях.
		/// </summary>
		IList<LoadedServerModuleInfo> ModulesInfo { get; }
		/// <summary>
		/// Возвращает список всех зарегистрированных сервисов.
		/// </summary>
		IEnumerable<IServerModule> Modules { get; }
	}
}
