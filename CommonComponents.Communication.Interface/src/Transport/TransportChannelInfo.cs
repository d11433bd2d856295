namespace CommonComponents.Communication.Transport {
	using System;

	/// <summary>
	///     Содержит информацию о вариантом транспорта.
	/// </summary>
	[Serializable]
	public sealed class TransportChannelInfo {

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="TransportChannelInfo" />.
		/// </summary>
		/// <param name="channelName">Имя транспорта.</param>
		/// <param name="channelType">Тип транспорта.</param>
		/// <param name="isDefault">Указывает, что данный транспорт является транспортом по-умочанию.</param>
		/// <exception cref="ArgumentNullException">
		///     <para><paramref name="channelName" /> имеет значение null.</para>
		///     <para>-или-</para>
		///     <para><paramref name="channelType" /> имеет значение null.</para>
		/// </exception>
		public TransportChannelInfo(string channelName, string channelType, bool isDefault) {
			// An empty string is rejected like null, so both cases raise ArgumentNullException
			// even though the message suggests only null.
			if (String.IsNullOrEmpty(channelName)) {
				throw new ArgumentNullException("channelName");
			}

			if (String.IsNullOrEmpty(channelType)) {
				throw new ArgumentNullException("channelType");
			}

			// Name is the key under which TransportChannelList stores the channel, so it must stay
			// fixed after construction; the setter is private for that reason.
			Name = channelName;
			ChannelType = channelType;
			IsDefault = isDefault;
		}

		/// <summary>
		///     Получает тип транспорта.
		/// </summary>
		public string ChannelType {
			get;
			private set;
		}

		/// <summary>
		///     Получает имя транспорта.
		/// </summary>
		public string Name {
			get;
			private set;
		}

		/// <summary>
		///     Указывает, что данный транспорт является транспортом по-умочанию.
		/// </summary>
		public bool IsDefault {
			get;
			private set;
		}

		/// <summary>
		///     Получает или задает конфигурацию клиентской части транспорта.
		/// </summary>
		public object ClientConfiguration {
			get;
			set;
		}
	}
}
