/*
 * Settings for the events logged around a scope: a level, ids for the enter, exit and fault
 * events, severities, a priority and titles.
 */
using System.Diagnostics;

namespace CommonComponents.Shared.Services.Internal.Logging
{
	public class LogWriteScopeInfo
	{
		public const string LogTitle = "Сообщение";
		/// <summary>
		/// Public field, unlike the properties, and the constructor leaves it null.
		/// </summary>
		public string EventsMessage;

		/// <summary>
		/// Defaults are Information for normal events, Error for faults, priority 0 and preset
		/// enter, exit and fault titles; the level and all three event ids stay 0.
		/// </summary>
		public LogWriteScopeInfo()
		{
			EventSeverity = TraceEventType.Information;
			FaultEventSeverity = TraceEventType.Error;
			EventsPriority = 0;
			EnterEventTitle = "Вход в область логирования";
			ExitEventTitle = "Выход из области логирования";
			FaultEventTitle = "Прерывание области логирования";
		}

		public int EventsLevel
		{
			get;
			set;
		}

		public int EnterEventId
		{
			get;
			set;
		}

		public int ExitEventId
		{
			get;
			set;
		}

		public int FaultEventId
		{
			get;
			set;
		}

		public TraceEventType EventSeverity
		{
			get;
			set;
		}

		public TraceEventType FaultEventSeverity
		{
			get;
			set;
		}

		public int EventsPriority
		{
			get;
			set;
		}

		public string EnterEventTitle
		{
			get;
			set;
		}

		public string ExitEventTitle
		{
			get;
			set;
		}

		public string FaultEventTitle
		{
			get;
			set;
		}
	}
}
