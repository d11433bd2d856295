#pragma warning disable 1591
namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Сервис запуска приложения.
	/// </summary>
	public interface IApplicationHostRunService : IPublishedService
	{
		/// <summary>
		/// Запускает логический хост.
		/// </summary>
		void Run();
	}
}
