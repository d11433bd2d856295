using System;
using System.Collections;
using GARVANEX.Common.Properties;

namespace GARVANEX.Common.Utils {
	///<summary>
	///Предоставляет методы проверки входных аргументов методов.
	///</summary>
	public static class ArgumentsChecker {
		#region Methods

		///<summary>Проверяет аргумент на null.
		///Бросает исключение ArgumentNullException, если аргумент равен null.
		///</summary>
		///<param name="argument">Проверяемый аргумент.</param>
		///<param name="argumentName">Имя аргумента.</param>
		///<exception cref="System.ArgumentNullException">argument равен null.</exception>
		public static void ThrowIfIsNull(object argument, string argumentName) {
			if (argument == null) {
				throw new ArgumentNullException(argumentName);
			}
		}

		///<summary>Проверяет коллекцию на незаполненность.
		///Бросает исключения, если коллекция равна null. или не имеет элементов.
		///</summary>
		///<param name="argument">Проверяемый аргумент.</param>
		///<param name="argumentName">Имя аргумента.</param>
		///<exception cref="System.ArgumentException">argument не содержит элементов.</exception>
		///<exception cref="System.ArgumentNullException">argument равен null.</exception>
		public static void ThrowIfCollectionIsNullOrEmpty(ICollection argument, string argumentName) {
			ArgumentsChecker.ThrowIfIsNull(argument, argumentName);
			if (argument.Count == 0) {
				throw new ArgumentException(Resources.ArgumentCollectionMustNotBeEmpty, argumentName);
			}
		}

		///<summary>Проверяет строку на пустоту.
		///Бросает исключение ArgumentNullException, если строка равна null или String.Empty.
		///</summary>
		///<param name="argument">Проверяемый аргумент.</param>
		///<param name="argumentName">Имя аргумента.</param>
		///<exception cref="System.ArgumentNullException">argument равен null или String.Empty.</exception>
		public static void ThrowIfStringIsNullOrEmpty(string argument, string argumentName) {
			if (String.IsNullOrEmpty(argument)) {
				throw new ArgumentNullException(argumentName);
			}
		}
		#endregion
	}
}
