namespace CommonComponents.Communication {
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	///     Исключение удаленного взаимодействия, пришедшее от службы без подробностей ошибки.
	/// </summary>
	[Serializable]
	public class CommunicationFaultException : Exception {
		public CommunicationFaultException(string message, Exception innerException)
			: base(message, innerException) { }

		protected CommunicationFaultException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }
	}
}
