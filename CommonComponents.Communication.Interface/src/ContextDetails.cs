namespace CommonComponents.Communication {
	using System;

	/// <summary>
	///     Представляет набор сведений о транспортах и правилах транспортировки для клиентского контекста.
	/// </summary>
	[Serializable]
	public class ContextDetails {

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="ContextDetails" />.
		/// </summary>
		/// <param name="description">Описание контекста.</param>
		/// <param name="transportRules">Информация о транспортировке.</param>
		/// <param name="channelList">Транспорты.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="description" /> имеет значение null.
		///     <para>-или-</para>
		///     <paramref name="transportRules" /> имеет значение null.
		///     <para>-или-</para>
		///     <paramref name="channelList" /> имеет значение null.
		/// </exception>
		public ContextDetails(ContextDescription description, TransportRules transportRules, TransportChannelList channelList) {
			// All validation lives in Initialize so that internal callers can re-initialize an
			// existing instance through the same null checks.
			this.Initialize(description, transportRules, channelList);
		}


		/// <summary>
		///     Получает описание контекста.
		/// </summary>
		public ContextDescription Description {
			get;
			private set;
		}

		/// <summary>
		///     Получает список транспортов.
		/// </summary>
		public TransportChannelList Channels {
			get;
			private set;
		}

		/// <summary>
		///     Получает информацию о правилах транспортировки.
		/// </summary>
		public TransportRules TransportRules {
			get;
			private set;
		}
		

		/// <summary>
		///     Инициализирует экземпляр.
		/// </summary>
		/// <param name="description">Описание контекста.</param>
		/// <param name="transportRules">Информация о транспортировке.</param>
		/// <param name="channelInfoList">Транспорты.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="description" /> имеет значение null.
		///     <para>-или-</para>
		///     <paramref name="transportRules" /> имеет значение null.
		///     <para>-или-</para>
		///     <paramref name="channelInfoList" /> имеет значение null.
		/// </exception>
		internal void Initialize(ContextDescription description, TransportRules transportRules, TransportChannelList channelInfoList) {
			// Checks run in parameter order, so the first null argument determines which name the
			// exception reports.
			if (Object.ReferenceEquals(description, null)) {
				throw new ArgumentNullException("description");
			}

			if (Object.ReferenceEquals(transportRules, null)) {
				throw new ArgumentNullException("transportRules");
			}

			if (Object.ReferenceEquals(channelInfoList, null)) {
				throw new ArgumentNullException("channelInfoList");
			}

			// Fields are assigned only after every check passes, so a failed call leaves the
			// previous values intact.
			this.Description = description;
			this.TransportRules = transportRules;
			this.Channels = channelInfoList;
		}
	}
}
