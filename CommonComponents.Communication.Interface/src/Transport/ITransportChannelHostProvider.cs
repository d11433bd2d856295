namespace CommonComponents.Communication.Transport {
	/// <summary>
	///     Создает и управляет транспортами службы.
	/// </summary>
	/// <remarks>
	///     После создания экземпляра <see cref="ITransportChannelHostProvider" />,
	///     реализация данного типа создает первый экземпляр транспорта и открывает его.
	/// </remarks>
	public interface ITransportChannelHostProvider {

		/// <summary>
		///     Освобождает ресурсы, выделенные транспорту <paramref name="channelInfo" />.
		/// </summary>
		/// <param name="channelInfo">Инициализированный транспорт для взаимодействия с функциональными компонентами системы.</param>
		void Close(TransportChannelInfo channelInfo);

		/// <summary>
		///     Открывает транспорт <paramref name="channelInfo" /> для работы с сетью приложений.
		/// </summary>
		/// <param name="channelInfo">Инициализированный транспорт для взаимодействия с функциональными компонентами системы.</param>
		void Open(TransportChannelInfo channelInfo);
	}
}
