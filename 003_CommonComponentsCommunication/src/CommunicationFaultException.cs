namespace CommonComponents.Communication {
	using System.Security.Permissions;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	///     Представляет расширенное исключения удаленного взаимодействия.
	/// </summary>
	/// <typeparam name="TDetail">Тип подробностей ошибки.</typeparam>
	[Serializable]
	public class CommunicationFaultException<TDetail> : CommunicationFaultException {
		/// <param name="detail">Подробности ошибки.</param>
		/// <remarks>
		///     В качестве сообщения об ошибке используется пустая строка.
		/// </remarks>
		public CommunicationFaultException(TDetail detail)
			: this(detail, String.Empty) { }

		/// <param name="detail">Подробности ошибки.</param>
		/// <param name="message">Сообщение об ошибке.</param>
		public CommunicationFaultException(TDetail detail, string message)
			: this(detail, message, null) { }

		/// <param name="detail">Подробности ошибки.</param>
		/// <param name="message">Сообщение об ошибке.</param>
		/// <param name="innerException">Исключение, являющееся причиной текущего исключения.</param>
		public CommunicationFaultException(TDetail detail, string message, Exception innerException)
			: base(message, innerException) {
			// Detail is assigned only in this constructor; the serialization constructor does not
			// restore it, so after deserialization Detail holds the default value of TDetail.
			this.Detail = detail;
		}

		/// <param name="info">
		///     Объект SerializationInfo, содержащий сериализованные данные об исключении,
		///     которое порождается.
		/// </param>
		/// <param name="context">
		///     Контекст, содержащий источник и место назначения для исключения.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     The <paramref name="info" /> parameter is
		///     <see langword="null" />.
		/// </exception>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected CommunicationFaultException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}


		/// <summary>
		///     Подробности ошибки.
		/// </summary>
		public TDetail Detail {
			get;
			private set;
		}
	}
}
