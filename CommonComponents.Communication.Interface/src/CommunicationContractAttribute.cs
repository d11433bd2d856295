namespace CommonComponents.Communication {
	using System;

	/// <summary>
	///     Используется для указания типа реализующий поведение службы.
	/// </summary>
	/// <remarks>
	///     Атрибут предоставляет механизм для разрешения службы по типу тела метода.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class CommunicationContractAttribute : Attribute {

		/// <param name="contractType">Тип службы.</param>
		public CommunicationContractAttribute(Type contractType) {
			// AllowMultiple on this attribute lets one class carry several contract types, each
			// validated the same way.
			if (Object.ReferenceEquals(contractType, null)) {
				throw new ArgumentNullException("contractType");
			}

			this.ContractType = contractType;
		}


		/// <summary>
		///     Получает тип тела метода.
		/// </summary>
		public Type ContractType {
			get;
			private set;
		}
	}
}
