using System.Diagnostics;

namespace CommonComponents.Instrumentation
{
	/// <summary>
	/// Сообщения журнала для сервиса авторизации.
	/// </summary>
	public class AuthorizationLoggingEvents : CommonComponentsLoggingEventsBase
	{
		/// <summary>
		/// Only offset 0 of the authorization block is used. New templates go on from offset 1,
		/// inside this block.
		/// </summary>
		private static readonly IdInterval _baseId = AuthorizationIds;

		/// <summary>
		/// Ошибка авторизации.
		/// </summary>
		public static readonly LogEntryTemplate AuthorizationError
			= new LogEntryTemplate(
					SubsystemId,
					_baseId.Shift(0),
					TraceEventType.Error,
					InstrumentationLevel.Normal,
					"Ошибка авторизации.",
					string.Empty);
	}
}
