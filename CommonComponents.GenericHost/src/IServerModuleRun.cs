#pragma warning disable 1591
namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Сервис запуска приложения.
	/// </summary>
	public interface IServerModuleRun
	{
		/// <summary>
		/// Запускает приложение.
		/// </summary>
		void Run();
	}
}
