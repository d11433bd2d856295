namespace CommonComponents.Shared.Services.Internal.Logging
{
	/// <summary>
	/// Levels of the events written by logging scopes; they go to <see cref="ILogWriter.ShouldWrite"/>
	/// as plain numbers, 2 being the normal level as in the host's level converter.
	/// </summary>
	public static class LogEventLevel
	{
		public const int Normal = 2;
		public const int High = 3;
	}
}
