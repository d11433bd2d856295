namespace CommonComponents.Communication {
	using System;
	using System.Collections.ObjectModel;

	/// <summary>
	///     Осуществляет регистрацию служб для удаленного вызова их методов.
	/// </summary>
	public interface IServiceHost {

		/// <summary>
		///     Получает список полных имен сборок, в которых определяются интерфейсы с контрактами службы.
		/// </summary>
		ReadOnlyCollection<string> ServiceContractAssemblies { get; }

		/// <summary>
		///     Переопределяет сопоставление правил сборок для работы транспортным провайдерам хоста. Заменяет сопоставление
		///     <paramref name="contractType" /> по умолчанию на <paramref name="serverInstance" />.
		/// </summary>
		/// <param name="contractType">Тип предоставляющий интерфейс контракта службы.</param>
		/// <param name="serverInstance">Экземпляр, реализующий интерфейс <paramref name="contractType" /> на сервере.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contractType" /> имеет <see langword = "null" />.
		///     <para>-или-</para>
		///     <paramref name="serverInstance" /> имеет <see langword = "null" />.
		/// </exception>
		/// <seealso cref="IServiceHost.Add(System.Type[],System.Object)"/>
		/// <remarks>
		///     Данный метод используется для создания экземпляра службы вручную, нежели средствами <em>Hosting</em>.
		/// </remarks>
		void Add(Type contractType, object serverInstance);

		/// <summary>
		///     Переопределяет сопоставление правил сборок для работы транспортным провайдерам хоста. Заменяет сопоставления
		///     контрактов <paramref name="contractTypes" /> по умолчанию на <paramref name="serverInstance" />.
		/// </summary>
		/// <param name="contractTypes">Типы реализующие интерфейс с контрактом службы.</param>
		/// <param name="serverInstance">Экземпляр, реализующий интерфейсы <paramref name="contractTypes" /> на сервере.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contractTypes" /> имеет <see langword = "null" />.
		///     <paramref name="serverInstance" /> имеет <see langword = "null" />.
		/// </exception>
		/// <seealso cref="IServiceHost.Add(System.Type,System.Object)"/>
		/// <remarks>
		///     Данный метод используется для создания экземпляра службы вручную, нежели средствами <em>Hosting</em>.
		/// </remarks>
		void Add(Type[] contractTypes, object serverInstance);

		/// <summary>
		///     Переопределяет сопоставление правил сборок для работы транспортным провайдерам хоста. Заменяет сопоставление <paramref
		///      name="contractType" /> по умолчанию на использование <paramref name="serviceType" /> в режиме <paramref name="instanceMode" />.
		/// </summary>
		/// <param name="contractType">Тип предоставляющий интерфейс контракта службы.</param>
		/// <param name="serviceType">Реализация службы.</param>
		/// <param name="instanceMode">Режим работы службы.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contractType" /> имеет <see langword = "null" />.
		///     <para>-или-</para>
		///     <paramref name="serviceType" /> имеет <see langword = "null" />.
		/// </exception>
		/// <seealso cref="IServiceHost.Add(System.Type[],System.Object)"/>
		/// <remarks>
		///     Данный метод используется для создания экземпляра службы вручную, нежели средствами <em>Hosting</em>.
		/// </remarks>
		void Add(Type contractType, Type serviceType, ServiceInstanceMode instanceMode);

		/// <summary>
		///     Переопределяет сопоставление правил сборок для работы транспортным провайдерам хоста. Заменяет сопоставления контрактов <paramref
		///      name="contractTypes" /> по умолчанию на использование <paramref name="serviceType" /> в режиме <paramref
		///      name="instanceMode" />.
		/// </summary>
		/// <param name="contractTypes">Типы реализующие интерфейс с контрактом службы.</param>
		/// <param name="serviceType">Реализация службы.</param>
		/// <param name="instanceMode">Режим работы службы.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contractTypes" /> имеет <see langword = "null" />.
		///     <para>-или-</para>
		///     <paramref name="serviceType" /> имеет <see langword = "null" />.
		/// </exception>
		/// <seealso cref="IServiceHost.Add(System.Type,System.Type,CommonComponents.Communication.ServiceInstanceMode)"/>
		/// <remarks>
		///     Данный метод используется для создания экземпляра службы вручную, нежели средствами <em>Hosting</em>.
		/// </remarks>
		void Add(Type[] contractTypes, Type serviceType, ServiceInstanceMode instanceMode);

		/// <summary>
		///     Переопределяет сопоставление правил сборок для работы транспортным провайдерам хоста.
		///     Заменяет сопоставление <paramref name="contractType" /> по умолчанию на <paramref name="serviceContainer" />.
		/// </summary>
		/// <param name="contractType">Тип предоставляющий интерфейс контракта службы.</param>
		/// <param name="serviceContainer">Контейнер службы.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contractType" /> имеет <see langword = "null" />.
		///     <para>-или-</para>
		///     <paramref name="serviceContainer" /> имеет <see langword = "null" />.
		/// </exception>
		/// <seealso cref="IServiceHost.Add(System.Type[],System.Object)"/>
		/// <remarks>
		///     Данный метод используется для создания экземпляра службы вручную, нежели средствами <em>Hosting</em>.
		/// </remarks>
		void Add(Type contractType, IServiceContainer serviceContainer);

		/// <summary>
		///     Возвращает экземпляр, реализующий тип контракта <paramref name="contractType" />.
		/// </summary>
		/// <param name="contractType">Тип контракта.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contractType" /> имеет <see langword = "null" />.
		/// </exception>
		/// <exception cref="InvalidOperationException">
		///     Экземпляр с типом контракта <paramref name="contractType" /> не создан и не зарегистрирован.
		/// </exception>
		/// <returns>
		///     Экземпляр службы, реализующий тип контракта <paramref name="contractType" />.
		/// </returns>
		object Resolve(Type contractType);

		/// <summary>
		///     Пытается возвратить экземпляр <paramref name="serviceInstance" />, реализующий тип контракта <paramref
		///      name="contractType" />.
		/// </summary>
		/// <param name="contractType">Тип контракта.</param>
		/// <param name="serviceInstance">Экземпляр службы, реализующий тип контракта <paramref name="contractType" />.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contractType" /> имеет <see langword = "null" />.
		/// </exception>
		/// <returns>
		///     true если контракт уже зарегистрирован и хост располагает необходимой сборкой, в противном случае - false.
		/// </returns>
		bool TryResolve(Type contractType, out object serviceInstance);
	}
}
