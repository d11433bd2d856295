namespace CommonComponents.Communication {
	using System;
	using System.Globalization;

	/// <summary>
	///     Содержит сообщение с информацией о возникшей ошибке.
	///     Возвращается из служб координации контекстов.
	/// </summary>
	/// <seealso cref="CommunicationFaultException{TDetail}" />
	[Serializable]
	public sealed class ContextCoordinatorFault {

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="ContextCoordinatorFault" />.
		/// </summary>
		/// <param name="format">
		///     Форматная строка сообщения. Возвращается в поле <see cref="Message" />.
		///     Разрешен прямой формат свойства <see cref="Message" />. Например,
		/// •	new ContextCoordinatorFault("Context with name {RequestContextName} not found");
		/// </param>
		/// <param name="args">Строки формата.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="format" /> имеет значение null.
		/// </exception>
		public ContextCoordinatorFault(string format, params object[] args)
			: this(string.Format(CultureInfo.CurrentCulture, format, args)) { }

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="ContextCoordinatorFault" />.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="message" /> имеет значение <see langword="null" />.
		/// </exception>
		public ContextCoordinatorFault(string message) {
			// An empty message is rejected like null. Through the format overload this also
			// triggers when the formatted result is empty.
			if (String.IsNullOrEmpty(message)) {
				throw new ArgumentNullException("message");
			}

			this.Message = message;
		}

		/// <summary>
		///     Получает сообщение об ошибке.
		/// </summary>
		public string Message {
			get;
			private set;
		}
	}
}
