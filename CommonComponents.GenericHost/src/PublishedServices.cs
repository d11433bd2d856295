namespace CommonComponents.GenericHost
{
	using System;
	using CommonComponents.Shared;

	/// <summary>
	/// Опубликованные сервисы.
	/// </summary>
	internal class PublishedServices : MarshalByRefObject, IPublishedServices, ITypedPublishedServices
	{
		/// <summary>
		/// Exposes the host's service collection, through both generic and Type based lookups, to
		/// callers in other domains.
		/// </summary>
		private IServiceCollection services;

		/// <summary>
		/// Конструктор для создания коллекции опубликованных сервисов из коллекции сервисов.
		/// </summary>
		/// <param name="services">Коллекция сервисов, из которой будут взяты опубликованные сервисы.</param>
		public PublishedServices(IServiceCollection services)
		{
			this.services = services;
		}

		/// <summary>
		/// Получает сервис указанного типа.
		/// </summary>
		/// <typeparam name="TContract">Тип запрошенного сервиса.</typeparam>
		/// <param name="service">Сервис.</param>
		/// <returns><c>true</c> - сервис указанного типа есть в коллекции опубликованных сервисов, иначе - <c>false</c>.</returns>
		public bool TryGetService<TContract>(out TContract service)
			where TContract : IPublishedService
		{
			return services.TryGet<TContract>(out service);
		}

		/// <summary>
		/// Возвращает сервис указанного типа.
		/// </summary>
		/// <typeparam name="TContract">Тип запрошенного сервиса.</typeparam>
		/// <returns>Сервис.</returns>
		public TContract GetService<TContract>()
			where TContract : IPublishedService
		{
			return services.Get<TContract>();
		}

		/// <summary>
		/// Lookup by Type, for callers that do not know the contract type at compile time; it
		/// accepts only types that implement IPublishedService.
		/// </summary>
		public object GetService(Type serviceType)
		{
			if (!typeof(IPublishedService).IsAssignableFrom(serviceType))
			{
				throw new ArgumentException("Тип не является опубликованным сервисом.", "serviceType");
			}

			return this.services.Get(serviceType);
		}

		public bool TryGetService(Type serviceType, out object service)
		{
			if (!typeof(IPublishedService).IsAssignableFrom(serviceType))
			{
				service = null;
				return false;
			}

			return this.services.TryGet(serviceType, out service);
		}
	}
}
