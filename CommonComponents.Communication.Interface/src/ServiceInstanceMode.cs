namespace CommonComponents.Communication {

	/// <summary>
	///     Определяет режим создания экземпляра службы.
	/// </summary>
	public enum ServiceInstanceMode {

		/// <summary>
		///     Новый экземпляр службы создается для каждого вызова.
		/// </summary>
		PerCall = 0,

		/// <summary>
		///     Все вызовы обслуживает один экземпляр службы.
		/// </summary>
		Single = 1,

		/// <summary>
		///     То же, что <see cref="Single" />.
		/// </summary>
		Singleton = Single
	}
}
