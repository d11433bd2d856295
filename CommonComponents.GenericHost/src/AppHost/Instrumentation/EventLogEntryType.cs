using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.GenericHost.AppHost.Instrumentation
{
	/// <summary>
	/// The levels of the host's logging scopes under their event-log names: the numbers of
	/// <see cref="LogEventLevel"/>, which <see cref="ILogWriter.ShouldWrite"/> takes.
	/// </summary>
	internal static class EventLogEntryType
	{
		public const int Warning = LogEventLevel.Normal;
		public const int Information = LogEventLevel.High;
	}
}
