namespace CommonComponents.Communication {
	using System.Collections.ObjectModel;

	using CommonComponents.GenericHost;

	/// <summary>
	///     Предоставляет удаленный доступ к службам контекста.
	/// </summary>
	/// <remarks>
	///     <para>
	///         Экземпляр данного службы содержит информацию о списке транспортов и правилах транспортировки
	///         используемых при удаленных вызовах согласно обслуживаемому контексту приложения.
	///     </para>
	///     <para>
	///         Для работы с контекстом, необходимо запустить хотябы одну из служб контекста, описанных в данном интерфейсе.
	///         Технологии, поддерживаемые для связи, определены правилами транспортировки службы и транспортерами.
	///     </para>
	/// </remarks>
	public interface IServerContextService : IPublishedService {

		/// <summary>
		///     Получает список полных имен с информацией о сборках, в которых определяются тела методов и их интерфейсные определения,
		///     по которым возможен удаленный вызов методов.
		/// </summary>
		/// <returns>
		///     Полные имена с информацией о сборках, по которым возможен удаленный вызов методов.
		/// </returns>
		ReadOnlyCollection<string> ServiceContractAssemblies { get; }

		/// <summary>
		///     Получает описательную информацию о контексте.
		/// </summary>
		/// <returns>
		///     Экземпляр <see cref="ServerContext" />, содержащий информацию о транспортах и правилах транспортировки.
		/// </returns>
		/// <exception cref="CommunicationFaultException{ContextCoordinatorFault}">
		///     Порожденно исключение <see cref="CommunicationFaultException{TDetail}" /> с деталью ошибки
		///     <see cref="ContextCoordinatorFault" />. Возникает в случае если служба к настоящему моменту полностью не опубликована или
		///     закрывается.
		/// </exception>
		ServerContext GetContext();

		/// <summary>
		/// Пытается получить описательную информацию о контексте.
		/// </summary>
		/// <param name="serverContext">Описательная информация о контексте приложения.</param>
		/// <returns>true если метод выполнен успешно, в противном случае - false.</returns>
		bool TryGetContext(out ServerContext serverContext);
	}
}
