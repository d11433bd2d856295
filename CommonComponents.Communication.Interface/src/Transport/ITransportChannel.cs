namespace CommonComponents.Communication.Transport {
	/// <summary>
	///     Определяет тип транспортного провайдера, доставляющего сообщения к его удаленному конечному пункту.
	/// </summary>
	public interface ITransportChannel {

		/// <summary>
		///     Безопасно отправляет <paramref name="request" /> удаленному конечному пункту назначения.
		/// </summary>
		/// <param name="request">Сообщение запроса.</param>
		/// <returns>
		///     Сообщение получения - ответ.
		/// </returns>
		TransportMessage SubmitMessage(TransportMessage request);
	}
}
