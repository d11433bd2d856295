namespace CommonComponents.Communication {
	using System;

	/// <summary>
	///     Содержит подробности и переменные для описания контекста.
	/// </summary>
	[Serializable]
	public sealed class ContextDescription {

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="ContextDescription" />.
		/// </summary>
		/// <param name="name">Имя контекста.</param>
		/// <param name="instanceName">Имя контекста приложения.</param>
		/// <param name="isDefault">В случае если контекст является контекстом по умолчанию значение = True.</param>
		/// <param name="description">Описание контекста.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="name" /> имеет значение null.
		///     <para>-или-</para>
		///     <paramref name="instanceName" /> имеет значение null.
		/// </exception>
		public ContextDescription(string name, string instanceName, bool isDefault, string description) {
			// Empty strings are rejected like null for both name and instanceName; description
			// alone may be null or empty.
			if (String.IsNullOrEmpty(name)) {
				throw new ArgumentNullException("name");
			}

			if (String.IsNullOrEmpty(instanceName)) {
				throw new ArgumentNullException("instanceName");
			}

			this.Name = name;
			this.InstanceName = instanceName;
			this.IsDefault = isDefault;
			this.Description = description;
		}


		/// <summary>
		///     Получает имя контекста.
		/// </summary>
		public string Name {
			get;
			private set;
		}

		/// <summary>
		///     Получает описание контекста.
		/// </summary>
		public string Description {
			get;
			private set;
		}

		/// <summary>
		///     Получает имя контекста приложения.
		/// </summary>
		public string InstanceName {
			get;
			private set;
		}

		/// <summary>
		///     Получает значение, указывающее, что контекст является контекстом по-умолчанию.
		/// </summary>
		public bool IsDefault {
			get;
			private set;
		}
	}
}
