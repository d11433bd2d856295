namespace CommonComponents.Communication {
	using Properties;
	using System;
	using System.ComponentModel;
	using System.Diagnostics;

	/// <summary>
	///     Содержит информацию о транспортах для концевой точки работы со слоями приложения.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("Name = {this.ContextName} Type = {ContextType}")]
	public sealed class ClientContext : ContextDetails {

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="ClientContext" />.
		/// </summary>
		/// <param name="contextType">Тип контекста.</param>
		/// <param name="description">Описание контекста.</param>
		/// <param name="transportRules">Информация о транспортировке.</param>
		/// <param name="channelList">Транспорты.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contextType" /> имеет значение null.
		///     <para>-или-</para>
		///     <paramref name="description" /> имеет значение null.
		///     <para>-или-</para>
		///     <paramref name="transportRules" /> имеет значение null.
		///     <para>-или-</para>
		///     <paramref name="channelList" /> имеет значение null.
		/// </exception>
		public ClientContext(string contextType, ContextDescription description, TransportRules transportRules, TransportChannelList channelList) :
			base(description, transportRules, channelList) {
			// This check runs after the base constructor, so null base arguments are reported
			// before an empty contextType.
			if (String.IsNullOrEmpty(contextType)) {
				throw new ArgumentNullException("contextType");
			}

			// The property name begins with a Cyrillic letter С, not Latin C; callers and the
			// DebuggerDisplay string must reference it exactly as spelled.
			this.СontextType = contextType;

			// Each instance gets a fresh Id, so two contexts built from identical arguments are
			// still distinguishable.
			this.Id = Guid.NewGuid();
		}


		/// <summary>
		///     Получает идентификатор.
		/// </summary>
		public Guid Id {
			get;
			private set;
		}

		/// <summary>
		///     Получает наименование контекста.
		/// </summary>
		/// <remarks>
		///     Совпадает с Description.Name.
		/// </remarks>
		public string Name {
			// Computed from Description on every read rather than stored, so it always matches
			// Description.Name.
			get { return this.Description.Name; }
		}

		/// <summary>
		///     Получает тип контекста.
		/// </summary>
		public string СontextType {
			get;
			private set;
		}
	}
}
