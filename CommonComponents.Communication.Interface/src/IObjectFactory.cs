namespace CommonComponents.Communication {
	using System;

	/// <summary>
	///     Представление фабрики прокси.
	/// </summary>
	/// <remarks>
	///     Фабрика служит центральной точкой, из которой объекты могут создаваться в контексте определенной функциональной области.
	/// </remarks>
	public interface IObjectFactory {

		/// <summary>
		///     Получает идентификатор.
		/// </summary>
		Guid Id { get; }

		/// <summary>
		///     Получает контекст транспортировок.
		/// </summary>
		ClientContext Context { get; }

		/// <summary>
		///     Конструирует прокси для тела метода с типом <paramref name="contractType" />.
		/// </summary>
		/// <param name="contractType">
		///     Тип тела метода, по которому строится прокси.
		///     Тип должен быть явно преобразован к <see cref="Object" />.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contractType" /> имеет значение null.
		/// </exception>
		/// <returns>
		///     Прокси для тела метода с типом <paramref name="contractType" />.
		/// </returns>
		/// <seealso cref="IObjectFactory.Create{TContractType}()" />
		object Create(Type contractType);

		/// <summary>
		///     Конструирует прокси для тела метода с типом <paramref name="contractType" />.
		/// </summary>
		/// <param name="contractType">
		///     Тип тела метода, по которому строится прокси.
		///     Тип должен быть явно преобразован к <see cref="Object" />.
		/// </param>
		/// <param name="channelName">Имя канала для обработки результата работы метода тела.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contractType" /> имеет значение null.
		/// </exception>
		/// <returns>
		///     Прокси для тела метода с типом <paramref name="contractType" />.
		/// </returns>
		/// <seealso cref="IObjectFactory.Create{TContractType}()" />
		object Create(Type contractType, string channelName);

		/// <summary>
		///     Конструирует прокси для тела метода с типом <see cref="TContractType" />.
		/// </summary>
		/// <typeparam name="TContractType">Тип тела метода.</typeparam>
		/// <returns>
		///     Прокси для тела метода с типом <see cref="TContractType" />.
		/// </returns>
		TContractType Create<TContractType>() where TContractType : class;

		/// <summary>
		///     Конструирует прокси для тела метода с типом <see cref="TContractType" />.
		/// </summary>
		/// <typeparam name="TContractType">Тип тела метода.</typeparam>
		/// <param name="channelName">Имя канала для обработки результата работы метода тела.</param>
		/// <returns>
		///     Прокси для тела метода с типом <see cref="TContractType" />.
		/// </returns>
		TContractType Create<TContractType>(string channelName) where TContractType : class ;
	}
}
