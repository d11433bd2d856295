namespace CommonComponents.GenericHost
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Исключительное состояние - после деактивации сервиса хоста попыталась воспользоваться его функциональностью.
	/// </summary>
	[Serializable]
	public class HostEngineServiceIsDeactivated : HostBaseException
	{
		/// <summary>
		/// Создает экземпляр исключительного состояния.
		/// </summary>
		public HostEngineServiceIsDeactivated()
		{
		}

		/// <summary>
		/// Создает экземпляр исключительного состояния.
		/// </summary>
		/// <param name="info">Информация для десериализации.</param>
		/// <param name="context">Контекст для десериализации.</param>
		public HostEngineServiceIsDeactivated(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
