/*
 * Log sink with a level, a check for whether a given level should be written, and a write that
 * returns a long.
 */
namespace CommonComponents.Shared.Services.Internal.Logging
{
	public interface ILogWriter
	{
		int Level { get; }
		bool ShouldWrite( int level );
		long Write( LogWriterEntry log );
	}
}
