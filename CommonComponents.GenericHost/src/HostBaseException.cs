namespace CommonComponents.GenericHost
{
	using System;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using CommonComponents.GenericHost.Properties;

	/// <summary>
	/// Базовый класс для всех исключительных состояний.
	/// </summary>
	[Serializable]
	public class HostBaseException : Exception
	{
		/// <summary>
		/// Конструктор исключительного состояния.
		/// </summary>
		public HostBaseException()
		{
		}

		/// <summary>
		/// Конструктор исключительного состояния.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		public HostBaseException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Конструктор исключительного состояния.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		/// <param name="innerException">Предыдущее исключительное состояние.</param>
		public HostBaseException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Конструктор исключительного состояния для десериализации.
		/// </summary>
		/// <param name="info">Данные для десериализации.</param>
		/// <param name="context">Контекст десериализации.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="info"/> - <c>null</c>.
		/// </exception>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected HostBaseException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}
	}
}
