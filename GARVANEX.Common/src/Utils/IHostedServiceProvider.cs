namespace GARVANEX.Common.Utils {
	///<summary>Шаблон, посредством которого другие части системы могут получать сервисы.</summary>
	public interface IHostedServiceProvider {
		///<summary>Проверяет есть ли в хост-провайдере зарегистрированный сервис с указанным типом.</summary>
		bool IsServiceAvailable<T>();

		///<summary>Получает экземпляр сервис провайдера с указанным типом.</summary>
		bool TryGettingService<T>(out T serviceInstance);

		/// <summary>Возвращает сервис, иначе кидает CannotResolveServiceException.</summary>
		T GetServiceOrThrowException<T>();
	}
}
