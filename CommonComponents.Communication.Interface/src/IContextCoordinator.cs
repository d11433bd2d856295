namespace CommonComponents.Communication {
	using CommonComponents.GenericHost;

	/// <summary>
	///     Обеспечивает работу с транспортными контекстами с сервера.
	/// </summary>
	public interface IContextCoordinator {

		/// <summary>
		///     Получает описание контекста по-умолчанию для транспортного виртуального контекста с именем <paramref name="virtualContextName" />.
		/// </summary>
		/// <param name="virtualContextName">Наименование транспортного виртуального контекста </param>
		/// <returns>
		///     Описание контекста по-умолчанию для транспортного виртуального контекста <paramref name="virtualContextName" />.
		/// </returns>
		/// <exception cref="CommunicationFaultException{ContextCoordinatorFault}">
		/// Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки
		/// <see cref="ContextCoordinatorFault" />. Возникает в случае когда транспортные контексты отсутствуют
		/// или ошибка внутри службы координации контекстов.
		/// </exception>
		/// <exception cref="CommunicationFaultException{ArgumentNullFault}">
		/// Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки
		/// <see cref="ArgumentNullFault" />. Возникает в случае когда <paramref name="virtualContextName" /> имеет <see langword = "null" />.
		/// </exception>
		[FaultDetail(typeof(ArgumentNullFault))]
		[FaultDetail(typeof(ContextCoordinatorFault))]
		ContextDescription GetDefaultHostContext(string virtualContextName);

		/// <summary>
		///     Получает описание всех контекстов для транспортного виртуального контекста с именем <paramref name="virtualContextName" />.
		/// </summary>
		/// <param name="virtualContextName">Наименование транспортного виртуального контекста </param>
		/// <returns>
		///     Описание всех доступных контекста для транспортного виртуального контекста с именем равным <paramref name="virtualContextName" />.
		/// </returns>
		/// <exception cref="CommunicationFaultException{ContextCoordinatorFault}">
		/// Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки
		/// <see cref="ContextCoordinatorFault" />. Возникает в случае когда транспортные контексты отсутствуют
		/// или ошибка внутри службы координации контекстов.
		/// </exception>
		/// <exception cref="CommunicationFaultException{ArgumentNullFault}">
		/// Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки
		/// <see cref="ArgumentNullFault" />. Возникает в случае когда <paramref name="virtualContextName" /> имеет <see langword = "null" />.
		/// </exception>
		[FaultDetail(typeof(ArgumentNullFault))]
		[FaultDetail(typeof(ContextCoordinatorFault))]
		ContextDescription[] GetAvailableHostContext(string virtualContextName);

		/// <summary>
		///     Инициализирует контекст по умолчанию транспортного виртуального контекста для удаленных вызовов.
		/// </summary>
		/// <param name="virtualContextName">Наименование транспортного виртуального контекста </param>
		/// <param name="contractAssemblies">Полные имена сборок, по которым службы будет возможно делать удаленные вызовы.</param>
		/// <returns>
		///     Правила транпортировки для транспортного виртуального контекста <paramref name="virtualContextName" />.
		/// </returns>
		/// <exception cref="CommunicationFaultException{ContextCoordinatorFault}">
		/// Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки
		/// <see cref="ContextCoordinatorFault" />. Возникает в случае когда транспортные контексты отсутствуют
		/// или ошибка внутри службы координации контекстов.
		/// </exception>
		/// <exception cref="CommunicationFaultException{ArgumentNullFault}">
		/// Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки
		/// <see cref="ArgumentNullFault" />. Возникает в случае когда <paramref name="virtualContextName" /> имеет <see langword = "null" />.
		/// </exception>
		[FaultDetail(typeof(ArgumentNullFault))]
		[FaultDetail(typeof(ContextCoordinatorFault))]
		ContextDetails InitializeDefaultHostContext(string virtualContextName, string[] contractAssemblies);

		/// <summary>
		///     Инициализирует контекст с именем <paramref name="contextDescription" />.
		/// </summary>
		/// <param name="contextDescription">Описание контекста. Получено из методов GetDefaultHostContext или GetAvailableHostContext.</param>
		/// <param name="contractAssemblies">Полные имена сборок, по которым службы будет возможно делать удаленные вызовы.</param>
		/// <returns>
		///     Описание контекста, правила транпортировки и транспорты.
		/// </returns>
		/// <exception cref="CommunicationFaultException{ContextCoordinatorFault}">
		/// Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки
		/// <see cref="ContextCoordinatorFault" />. Возникает в случае когда транспортные контексты отсутствуют
		/// или ошибка внутри службы координации контекстов.
		/// </exception>
		/// <exception cref="CommunicationFaultException{ArgumentNullFault}">
		/// Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки
		/// <see cref="ArgumentNullFault" />. Возникает в случае когда <paramref name="contextDescription" />
		/// имеет <see langword = "null" />.
		/// </exception>
		[FaultDetail(typeof(ContextCoordinatorFault))]
		[FaultDetail(typeof(ArgumentNullFault))]
		ContextDetails InitializeHostContext(ContextDescription contextDescription, string[] contractAssemblies);
	}
}
