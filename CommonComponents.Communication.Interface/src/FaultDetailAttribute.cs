namespace CommonComponents.Communication {
	using System;

	/// <summary>
	///     Используется для указания типа исключения <see cref="CommunicationFaultException{TDetail}" />,
	///     которое может возникать при вызове данного удаленного метода.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple=true, Inherited=false)]
	public sealed class FaultDetailAttribute : Attribute {

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="FaultDetailAttribute" />.
		/// </summary>
		/// <param name="detailType">Тип.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="detailType" /> имеет значение null.
		/// </exception>
		/// <seealso cref="CommunicationFaultException{TDetail}" />
		public FaultDetailAttribute(Type detailType) {
			// DetailType is not checked here against any base type; any Type is accepted.
			if (Object.ReferenceEquals(detailType, null)) {
				throw new ArgumentNullException("detailType");
			}

			this.DetailType = detailType;
		}


		/// <summary>
		///     Получает тип.
		/// </summary>
		public Type DetailType {
			get;
			private set;
		}
	}
}
