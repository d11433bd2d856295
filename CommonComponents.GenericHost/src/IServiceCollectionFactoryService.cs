#pragma warning disable 1591
namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Описывает поведение сервиса создания коллекции сервисов сервера.
	/// </summary>
	public interface IServiceCollectionFactoryService
	{
		/// <summary>
		/// Создает экземпляр объекта коллекции сервисов.
		/// </summary>
		/// <returns>Ссылка на созданный объект.</returns>
		IServiceCollection CreateServiceCollection();
	}
}
