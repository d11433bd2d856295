namespace CommonComponents.Communication {
	using System.Collections.Generic;
	using System;
	using CommonComponents.Communication.Transport;

	/// <summary>
	///     Содержит список транспортов по которым реализована работа службам и их клиентам.
	/// </summary>
	[Serializable]
	public sealed class TransportChannelList : IEnumerable<TransportChannelInfo> {
		private Dictionary<string, TransportChannelInfo> channelList = new Dictionary<string,TransportChannelInfo> ();

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="TransportChannelList" /> со
		///     списком транспортов, определенных последовательностью <paramref name="channelInfoList" />.
		/// </summary>
		/// <param name="channelInfoList">Транспорты.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="channelInfoList" /> имеет значение null.
		/// </exception>
		/// <exception cref="ArgumentException">
		///     <paramref name="channelInfoList" /> содержит более одного транспорта, предоставляемого телам методов по-умолчанию.
		/// </exception>
		public TransportChannelList(IEnumerable<TransportChannelInfo> channelInfoList) {
			// An empty sequence is accepted and yields an empty list whose DefaultChannel stays
			// null.
			if (Object.ReferenceEquals(channelInfoList, null)) {
				throw new ArgumentNullException("channelInfoList");
			}


			foreach (TransportChannelInfo info in channelInfoList) {
				// Dictionary.Add throws ArgumentException on a duplicate name, so two channels
				// with the same Name abort construction; a null element throws on info.Name.
				channelList.Add(info.Name, info);
				
				if (info.IsDefault) {
					// A second channel marked as default is rejected, so at most one default
					// exists. The duplicate is still added to the dictionary before the throw, but
					// the list is discarded with the exception.
					if (!Object.ReferenceEquals(DefaultChannel, null)) {
						throw new ArgumentException("channelInfoList");
					}

					DefaultChannel = info;
				}
			}
		}

		/// <summary>
		///     Получает транспорт, используемый по-умолчанию.
		/// </summary>
		public TransportChannelInfo DefaultChannel {
			get;
			private set;
		}

		/// <summary>
		///     Отдает транспорт с именем <paramref name="channelName" /> из списка транспортов.
		/// </summary>
		/// <param name="channelName">Имя транспорта.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="channelName" /> имеет значение null.
		/// </exception>
		/// <returns>Транспорт с именем <paramref name="channelName" />.</returns>
		public TransportChannelInfo GetChannel(string channelName) {
			// Empty names are rejected with ArgumentNullException, as in TryGetChannel.
			if (String.IsNullOrEmpty(channelName)) {
				throw new ArgumentNullException("channelName");
			}

			TransportChannelInfo channelInfo;

			if (!this.TryGetChannel(channelName, out channelInfo)) {
				// An unknown name raises InvalidOperationException without a message; use
				// TryGetChannel to test for presence.
				throw new InvalidOperationException();
			}

			return channelInfo;
		}

		/// <summary>
		///		Пытается получить транспорт с именем <paramref name="channelName"/>.
		///		Возвращает false если транспорт не найден.
		/// </summary>
		/// <param name="channelName">Имя транспорта.</param>
		/// <param name="channelInfo">Транспорт, имя которого определяет <paramref name="channelName"/>.</param>
		/// <exception cref="ArgumentNullException">
		///		<paramref name="channelName"/> имеет значение null.
		/// </exception>
		/// <returns>true если транспорт с именем <paramref name="channelName"/> найден и доступен, в противном случае - false.</returns>
		public bool TryGetChannel(string channelName, out TransportChannelInfo channelInfo) {
			if (String.IsNullOrEmpty(channelName)) {
				throw new ArgumentNullException("channelName");
			}

			if (!channelList.TryGetValue(channelName, out channelInfo)) {
				return false;
			}

			return true;
		}


		#region IEnumerable<TransportChannelInfo> Members

		/// <summary>
		///     Возвращает итератор списка транспортов.
		/// </summary>
		public IEnumerator<TransportChannelInfo> GetEnumerator() {
			// Enumeration order follows the dictionary, not necessarily the order passed to the
			// constructor.
			return channelList.Values.GetEnumerator();
		}

		#endregion


		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return channelList.Values.GetEnumerator();
		}

		#endregion
	}
}
