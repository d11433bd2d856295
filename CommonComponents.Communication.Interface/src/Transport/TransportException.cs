namespace CommonComponents.Communication.Transport {
	using System;

	/// <summary>
	///     Ошибка транспорта: сообщение не удалось передать по каналу.
	/// </summary>
	[Serializable]
	public class TransportException : Exception {
		public TransportException(string message, Exception innerException)
			: base(message, innerException) { }
	}
}
