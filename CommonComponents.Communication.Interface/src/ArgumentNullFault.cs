namespace CommonComponents.Communication {
	using System.Globalization;

	using System;

	/// <summary>
	///     Содержит имя <see langword="null" /> аргумента и сообщение с информацией
	///     о возникшей ошибке. Возвращается из служб координации контекстов.
	/// </summary>
	/// <seealso cref="CommunicationFaultException{TDetail}" />
	[Serializable]
	public sealed class ArgumentNullFault {

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="ArgumentNullFault" />.
		/// </summary>
		/// <param name="format">
		///     Форматная строка сообщения. Возвращается в поле <see cref="Message" />.
		///     Разрешен прямой формат свойства <see cref="Message" />. Например:
		///     <para>•	new ArgumentNullFault("Context {RequestContextName} not found");</para>
		/// </param>
		/// <param name="args">Строки формата.</param>
		/// <exception cref="ArgumentNullException"><paramref name="format" /> имеет значение null.</exception>
		public ArgumentNullFault(string format, params object[] args)
			: this(string.Format(CultureInfo.CurrentCulture, format, args)) { }

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="ArgumentNullFault" />.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="message" /> имеет значение null.
		/// </exception>
		public ArgumentNullFault(string message) {
			// Empty or null messages fail with ArgumentNullException; a format with no arguments
			// that yields empty text fails too.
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
