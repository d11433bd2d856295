namespace CommonComponents.Communication {
	using System;

	/// <summary>
	///     Используется для указания типа службы, реализующей удаленные вызовы.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class CommunicationServiceAttribute : Attribute {

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="CommunicationServiceAttribute" />.
		/// </summary>
		/// <param name="instanceMode">Режим создания типа службы.</param>
		public CommunicationServiceAttribute(ServiceInstanceMode instanceMode) {
			// Any enum value is stored as is; no range check is made.
			this.InstanceMode = instanceMode;
		}


		/// <summary>
		///     Получает режим создания типа службы.
		/// </summary>
		public ServiceInstanceMode InstanceMode {
			get;
			private set;
		}
	}
}
