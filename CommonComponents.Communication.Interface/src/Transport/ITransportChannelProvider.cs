namespace CommonComponents.Communication.Transport {
	/// <summary>
	///     Определяет возможности поставщика <see cref="ITransportChannel" />.
	/// </summary>
	public interface ITransportChannelProvider {

		/// <summary>
		///     Запрашивает экземпляр <see cref="ITransportChannel" />, который отправляет сообщения в транспорт.
		/// </summary>
		/// <returns>
		///     <see cref="ITransportChannel" />, ассоциированный с <paramref name="channelInfo" />.
		/// </returns>
		ITransportChannel GetChannel(TransportChannelInfo channelInfo);

		/// <summary>
		///     Загружает конфигурацию для определенного транспорта.
		/// </summary>
		void LoadClientConfiguration(TransportChannelInfo channelInfo);
	}
}
