namespace CommonComponents.Communication {
	using System;

	/// <summary>
	/// Предоставляет методы для работы с контейнером службы.
	/// </summary>
	/// <remarks>
	/// Реализация данного интерфейса может отвечать за работу службы.
	/// </remarks>
	public interface IServiceContainer {
		/// <summary>
		/// Получает тип службы.
		/// </summary>
		Type ServiceType { get; }
		/// <summary>
		/// Получает экземпляр.
		/// </summary>
		object Service { get; }
	}
}
