namespace CommonComponents.Communication {
	using System.Collections.Generic;
	using System;

	/// <summary>
	///     Содержит информацию о парах таких как сборка с телами методов и наименование транспорта,
	///     по которому осуществляется удаленный вызов методов служб.
	/// </summary>
	[Serializable]
	public sealed class TransportRules {

		private Dictionary<Type, string> contractRules;
		private Dictionary<string, string> assemblyRules;
		private Dictionary<string, string> namespaceRules;

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="TransportRules" />.
		/// </summary>
		/// <param name="contractRules">Сопоставление типов тел методов и транспортов.</param>
		/// <param name="assemblyRules">Сопоставление имен сборок и транспортов.</param>
		/// <param name="namespaceRules">Сопоставление имен пространств имен типов тел методов и транспортов.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="contractRules" /> имеет <see langword = "null" />.
		///     <para>-или-</para>
		///     <paramref name="assemblyRules" /> имеет <see langword = "null" />.
		///     <para>-или-</para>
		///     <paramref name="namespaceRules" /> имеет <see langword = "null" />.
		/// </exception>
		public TransportRules(Dictionary<Type, string> contractRules, Dictionary<string, string> assemblyRules,
			Dictionary<string, string> namespaceRules) {
			if (Object.ReferenceEquals(contractRules, null)) {
				throw new ArgumentNullException("contractRules");
			}

			if (Object.ReferenceEquals(assemblyRules, null)) {
				throw new ArgumentNullException("assemblyRules");
			}

			if (Object.ReferenceEquals(namespaceRules, null)) {
				throw new ArgumentNullException("namespaceRules");
			}

			// Copies are taken so that later changes to the caller's dictionaries do not alter the
			// rules.
			this.contractRules = new Dictionary<Type, string>(contractRules);
			this.assemblyRules = new Dictionary<string, string>(assemblyRules);
			this.namespaceRules = new Dictionary<string, string>(namespaceRules);
		}

		/// <summary>
		///     Получает правила соответствия наименований контрактов и транспортов.
		/// </summary>
		public IDictionary<Type, string> ContractRules {
			// Each read returns a new copy; edits to it never reach the rules, and repeated reads
			// allocate again.
			get { return new Dictionary<Type, string>(this.contractRules); }
		}

		/// <summary>
		///     Получает правила соответствия наименований сборок и транспортов.
		/// </summary>
		public IDictionary<string, string> AssemblyRules {
			get { return new Dictionary<string, string>(this.assemblyRules); }
		}

		/// <summary>
		///     Получает правила соответствия пространств имен типов контрактов и транспортов.
		/// </summary>
		public IDictionary<string, string> NamespaceRules {
			get { return new Dictionary<string, string>(this.namespaceRules); }
		}
	}
}
