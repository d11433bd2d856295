#pragma warning disable 1591
namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Описывает контракт модуля сервера.
	/// </summary>
	public interface IServerModule
	{
		/// <summary>
		/// Добавляет сервисы модуля в сервисную фабрику.
		/// </summary>
		/// <param name="host">Ссылка на логический хост.</param>
		void AddServices(IApplicationHost host);
		/// <summary>
		/// Осуществляет загрузку модуля.
		/// </summary>
		/// <param name="host">Ссылка на логический хост.</param>
		void Load(IApplicationHost host);
	}
}
