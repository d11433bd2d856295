/*
 * Instrumentation level constants from 1 to 4, running from normal through debug.
 */
namespace CommonComponents.Shared.Services.Internal.Logging
{
	public static class InstrumentationLevels
	{
		public const int NormalLevel = 1;
		public const int SupportLevel = 2;
		public const int TroubleshootingLevel = 3;
		public const int DebugLevel = 4;
	}
}
