/*
 * Holds three shared static descriptors for logging, each pairing an event level with separate
 * event IDs for entering, leaving and faulting, plus a message text.
 */
using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.Shared.Instrumentation
{
	/// <summary>
	/// Набор с информацией о методах для построения сообщений в журналах подсистем.
	/// </summary>
	public static class LogWriteScopeInfos
	{
		/// <summary>
		/// Uses High level, unlike the two handler descriptors at Normal; its IDs run 10110, 10120,
		/// 10130.
		/// </summary>
		public static readonly LogWriteScopeInfo ApplyStrategyChainScopeInfo = new LogWriteScopeInfo
		{
			EventsLevel = LogEventLevel.High,
			EnterEventId = 10110,
			ExitEventId = 10120,
			FaultEventId = 10130,
			EventsMessage = "Применение цепочки стратегий."
		};

		/// <summary>
		/// IDs step by ten from 10200.
		/// </summary>
		public static readonly LogWriteScopeInfo ExecuteStrategyPreHandlerScopeInfo = new LogWriteScopeInfo
		{
			EventsLevel = LogEventLevel.Normal,
			EnterEventId = 10200,
			ExitEventId = 10210,
			FaultEventId = 10220,
			EventsMessage = "Вызов предварительного обработчика стратегии."
		};

		/// <summary>
		/// IDs run 10310 to 10330, apart from the pre-handler range.
		/// </summary>
		public static readonly LogWriteScopeInfo ExecuteStrategyPostHandlerScopeInfo = new LogWriteScopeInfo
		{
			EventsLevel = LogEventLevel.Normal,
			EnterEventId = 10310,
			ExitEventId = 10320,
			FaultEventId = 10330,
			EventsMessage = "Вызов завершающего обработчика стратегии."
		};
	}
}
