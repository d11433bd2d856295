namespace CommonComponents.Communication {
	using System;

	/// <summary>
	///     Содержит набор транспортов по которым возможно использование методов службы.
	/// </summary>
	[Serializable]
	public sealed class ServerContext {

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="ServerContext" /> со списком доступных транспортов
		///     определенных последовательностью <paramref name="channelList" />.
		/// </summary>
		/// <param name="transportRules">Правила транспортировки.</param>
		/// <param name="channelList">Транспорты.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="transportRules" /> имеет значение null.
		///     <para>-или-</para>
		///     <paramref name="channelList" /> имеет значение null.
		/// </exception>
		public ServerContext(TransportRules transportRules, TransportChannelList channelList) {
			// Both checks reject only null; an empty channel list or empty rules are accepted.
			if (Object.ReferenceEquals(transportRules, null)) {
				throw new ArgumentNullException("transportRules");
			}

			if (Object.ReferenceEquals(channelList, null)) {
				throw new ArgumentNullException("channelList");
			}

			this.TransportRules = transportRules;
			this.Channels = channelList;
		}


		/// <summary>
		///     Получает список доступных транспортов.
		/// </summary>
		public TransportChannelList Channels {
			get;
			private set;
		}

		/// <summary>
		///     Получает правила транспортировки.
		/// </summary>
		public TransportRules TransportRules {
			get;
			private set;
		}
	}
}
