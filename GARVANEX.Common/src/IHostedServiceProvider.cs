namespace GARVANEX.Common
{
	/// <summary>
	/// Предоставляет возможность доступа к хост-сервисам
	/// </summary>
	public interface IHostedServiceProvider
	{
        /// <summary>
        /// Возвращает хоста-сервис или выбрасывает исключение.
        /// </summary>
        T GetServiceOrThrowException<T>();

        /// <summary>
        /// Делает частную попытку получить хост-сервис.
        /// Частная -- потому что используется контракт
        /// влияющий на результат (timeout).
        /// </summary>
        /// <typeparam name="T">
        /// Тип, который требуется зарезолвить.
        /// </typeparam>
        /// <param name="serviceInstance">Результат</param>
        /// <returns>Получилось/не получилось.</returns>
        bool TryGettingService<T>(out T serviceInstance);

        /// <typeparam name="T">Тип сервиса, доступность которого проверяется.</typeparam>
        /// <returns>Доступен/нет</returns>
        bool IsServiceAvailable<T>();
	}
}
