namespace CommonComponents.Communication.Transport {
	using System;

	/// <summary>
	///     Определяет метод для обработки транспортных сценариев на стороне службы.
	/// </summary>
	public interface ITransportSink {

		/// <summary>
		///     Обрабатывает системное сообщение <paramref name="request" /> на стороне службы.
		/// </summary>
		/// <param name="request">Сообщение запроса.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="request" /> имеет значение null.
		/// </exception>
		/// <exception cref="CommunicationFaultException{ArgumentNullFault}">
		/// 	Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки <see cref="ArgumentNullFault" />.
		/// 	Возникает в случае когда <see langword="null" /> аргумент определен сообщением транспорта.
		/// </exception>
		/// <exception cref="CommunicationFaultException{ContextCoordinatorFault}">
		/// 	Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки <see cref="ContextCoordinatorFault" />
		/// 	транспортного провайдера.
		/// </exception>
		/// <returns>
		///     Сообщение получения - ответ.
		/// </returns>
		TransportMessage ProcessMessage(TransportMessage request);
	}
}
