namespace CommonComponents.Communication {
	using System.Globalization;

	using CommonComponents.Communication.Properties;
	using CommonComponents.Shared;
	using System;

	/// <summary>
	///     Содержит общие данные, доступные для всех участников взаимодействия в пределах данного процесса.
	/// </summary>
	[Serializable]
	public sealed class SessionContext {

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="SessionContext" />.
		/// </summary>
		/// <param name="contextId">Идентификатор контекста транспорта.</param>
		/// <param name="factoryId">Индетификатор фабрики, создавшей прокси.</param>
		/// <param name="proxyId">Индетификатор прокси.</param>
		/// <param name="sharedContext">Текущий контекст данных транспорта.</param>
		/// <exception cref="ArgumentNullException"><paramref name="sharedContext" /> имеет значение null.</exception>
		public SessionContext(Guid contextId, Guid factoryId, Guid proxyId, IDataContext sharedContext) {
			// The three Guid identifiers are not checked, so Guid.Empty is accepted.
			if (Object.ReferenceEquals(sharedContext, null)) {
				throw new ArgumentNullException("sharedContext");
			}

			this.ContextId = contextId;
			this.FactoryId = factoryId;
			this.ProxyId = proxyId;
			this.SharedDataContext = sharedContext;
		}

		/// <summary>
		///     Получает идентификатор контекста транспорта.
		/// </summary>
		public Guid ContextId {
			get;
			private set;
		}

		/// <summary>
		///     Получает идентификатор фабрики, создавшей прокси.
		/// </summary>
		public Guid FactoryId {
			get;
			private set;
		}

		/// <summary>
		///     Получает идентификатор прокси.
		/// </summary>
		public Guid ProxyId {
			get;
			private set;
		}

		/// <summary>
		///     Получает текущий контекст данных транспорта.
		/// </summary>
		public IDataContext SharedDataContext {
			get;
			private set;
		}


		/// <summary>
		/// Each thread holds its own current context, so a value set on one thread is not visible
		/// on another, including thread-pool continuations.
		/// </summary>
		[ThreadStatic]
		private static SessionContext current;

		/// <summary>
		///     Получает текущий контекст взаимодействия.
		/// </summary>
		public static SessionContext Current { get { return current; } }
		
		/// <summary>
		///     Задает экземпляр текущего контекста взаимодействия.
		/// </summary>
		/// <param name="current">Контекст взаимодействия.</param>
		/// <exception cref="ArgumentNullException"><paramref name="current"/> имеет значение null.</exception>
		/// <exception cref="InvalidOperationException">Экземпляр текущего контекста был установлен ранее.</exception>
		internal static void SetCurrentContext(SessionContext current) {
			if (Object.ReferenceEquals(current, null)) {
				throw new ArgumentNullException("current");
			}

			// A second set on the same thread without ClearCurrentContext throws, so every set
			// must be paired with a clear, typically in a finally block.
			if (!Object.ReferenceEquals(SessionContext.current, null)) {
				throw new InvalidOperationException(
					string.Format(CultureInfo.CurrentCulture, Resources.EM_CurrentCummunicationContext_AlreadySet));
			}

			SessionContext.current = current;
		}

		/// <summary>
		///     Очищает текущий контекст.
		/// </summary>
		internal static void ClearCurrentContext() {
			// Clearing is unconditional and also succeeds when nothing was set.
			SessionContext.current = null;
		}
	}
}
