using System;
using System.Globalization;

using CommonComponents.GenericHost;

using GARVANEX.Common.Exceptions;
using GARVANEX.Common.Properties;

namespace GARVANEX.Common.Utils {
	///<summary>Предоставляет услуги делегируя получения сервиса сервису хоста. 
	///Является стандартной реализацией на момент написания кода.
	///</summary>
	public class HostedServiceProvider : IHostedServiceProvider {
		///<summary>Конструктор.</summary>
		private HostedServiceProvider() { }

		///<summary>Само-содержащийся экземпляр прокси.
		///</summary>
		private static IHostedServiceProvider SoleInstance = new HostedServiceProvider();

		///<summary>Экземпляр сервис провайдера. </summary>
		public static IHostedServiceProvider Instance { get { return SoleInstance; } }

		///<summary>Угадывает ли факт инициализации хоста.
		///</summary>
		private static bool IsHostDefinedAlongWithServices() {
			// Reading Host.Current or Host.Services before the host is set up may throw
			// NullReferenceException, so that case counts as an uninitialized host rather than an
			// error.
			try {
				return Host.Current != null && Host.Services != null;
			} catch (NullReferenceException) {
				return false;
			}
		}

		///<summary>Проверяет есть ли в хост-провайдере зарегистрированный сервис с указанным типом.</summary>
		public bool IsServiceAvailable<T>() {
			if (!IsHostDefinedAlongWithServices()) {
				return false;
			}
			T instance;
			// The instance fetched here is discarded, so only the success flag of TryGet is used.
			return Host.Services.TryGet<T>(out instance);
		}

		///<summary>Возвращает сервис, иначе кидает CannotResolveServiceException.
		///Обертка над Services.Get.
		///</summary>
		public T GetServiceOrThrowException<T>() {
			if (!IsHostDefinedAlongWithServices()) {
				// Two distinct messages let the caller tell an uninitialized host apart from a
				// service that simply is not registered.
				throw new CannotResolveServiceException(
					String.Format(
						CultureInfo.CurrentCulture,
						Resources.CannotResolveServiceExceptionHostNotInitialized,
						typeof(T).FullName));
			}
			T serviceInstance;
			var result = Host.Services.TryGet<T>(out serviceInstance);
			if (!result) {
				throw new CannotResolveServiceException(String.Format(
						CultureInfo.CurrentCulture,
						Resources.CannotResolveServiceExceptionServiceNotRegistered,
						typeof(T).FullName));
			}
			return serviceInstance;
		}

		///<summary>Получает экземпляр сервис провайдера с указанным типом.</summary>
		public bool TryGettingService<T>(out T serviceInstance) {
			if (!IsHostDefinedAlongWithServices()) {
				// The out parameter must be assigned on every path, so a missing host yields
				// default(T) and false.
				serviceInstance = default(T);
				return false;
			}
			return Host.Services.TryGet(out serviceInstance);
		}
	}
}
