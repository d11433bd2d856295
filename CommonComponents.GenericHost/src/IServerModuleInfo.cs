#pragma warning disable 1591
using System.Collections.ObjectModel;
using System.Reflection;
using CommonComponents.Shared;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Описывает контракт указанного в конфигурационном файле модуля сервера.
	/// </summary>
	public interface IServerModuleInfo
	{
		/// <summary>
		/// Возвращает путь к файлу, содержащему сборку модуля сервера.
		/// </summary>
		string AssemblyFile { get; }
		/// <summary>
		/// Возвращает данные модуля.
		/// </summary>
		AssemblyName AssemblyName { get; }
		/// <summary>
		/// Возвращает полные имена типов, определенных в модуле и реализующих сервисный контракт <see cref="IServerModule" />, которые необходимо загрузить.
		/// </summary>
		ReadOnlyCollection<string> ModuleTypes { get; }

		/// <summary>
		/// Если TRUE, модуль ищется по имени или имени файла сборки.
		/// Если FALSE, то модуль невозможно разрешить через имя. Для доступа к модулю в этом случае существует метод IServerModuleLoaderService.Load
		/// </summary>
		bool DiscoverTypes { get; }
	}
}
