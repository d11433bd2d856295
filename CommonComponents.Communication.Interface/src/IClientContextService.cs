namespace CommonComponents.Communication {
	using System;
	using CommonComponents.Shared;

	/// <summary>
	///     Обеспечивает взаимодействие со службой управления контекстами приложения.
	/// </summary>
	public interface IClientContextService {

		/// <summary>
		/// Инициализирует контекст по умолчанию для транспортного виртуального контекста.
		/// </summary>
		/// <param name="contextName">Наименование транспортного виртуального контекста.</param>
		/// <returns>Транспортный контекст по умолчанию для контекста <paramref name="contextName" /></returns>
		ClientContext InitializeDefaultContext(string contextName);

		/// <summary>
		/// Инициализирует контекст с разрешением со службы координации клиентов.
		/// </summary>
		/// <param name="contextDescription">Описание контекста.</param>
		/// <returns>Транспортный контекст.</returns>
		ClientContext InitializeContext(ContextDescription contextDescription);

		/// <summary>
		///     Получает описание всех контекстов для транспортного виртуального контекста с именем <paramref name="contextName" />.
		/// </summary>
		/// <param name="contextName">Наименование транспортного виртуального контекста.</param>
		/// <returns>
		///     Массив описаний транспортных контекстов, для транспортного виртуального контекста <paramref name="contextName" />.
		/// </returns>
		ContextDescription[] GetAvailableContext(string contextName);

		/// <summary>
		///     Создает <see cref="IObjectFactory" /> для транспортного контекста <paramref name="context" />.
		/// </summary>
		/// <returns>
		///     <see cref="IObjectFactory" /> для транспортного контекста <paramref name="context" />.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="context" /> имеет значение null.
		/// </exception>
		IObjectFactory CreateFactory(ClientContext context);

		/// <summary>
		///     Создает <see cref="IObjectFactory" /> для транспортного контекста с именем <paramref name="contextName" />.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contextName" /> имеет значение null.
		/// </exception>
		/// <returns>
		///     <see cref="IObjectFactory" /> для транспортного контекста с именем <paramref name="contextName" />.
		/// </returns>
		IObjectFactory CreateFactory(string contextName);

		/// <summary>
		///     Создает <see cref="IObjectFactory" /> для транспортного контекста с именем <paramref name="contextDescription" />.
		/// </summary>
		/// <returns>
		///     <see cref="IObjectFactory" /> для транспортного контекста с именем <paramref name="contextDescription" />.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contextDescription" /> имеет значение null.
		/// </exception>
		IObjectFactory CreateFactory(ContextDescription contextDescription);

		/// <summary>
		///     Получает текущий контекст данных с именем <see cref="SessionContext.SharedDataContext" /> в контексте транспорта.
		/// </summary>
		IDataContext SharedDataContext { get; }
	}

}
