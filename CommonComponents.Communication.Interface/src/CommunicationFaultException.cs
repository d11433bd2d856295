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
			// Detail is assigned here; the serialization constructor restores it from the
			// serialized data written by GetObjectData.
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
			: base(info, context) {
			this.Detail = (TDetail)info.GetValue("Detail", typeof(TDetail));
		}

		/// <param name="info">Объект SerializationInfo для сериализованных данных об исключении.</param>
		/// <param name="context">Контекст, содержащий источник и место назначения для исключения.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("Detail", this.Detail, typeof(TDetail));
		}


		/// <summary>
		///     Подробности ошибки.
		/// </summary>
		public TDetail Detail {
			get;
			private set;
		}
	}
}
