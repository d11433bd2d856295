/*
 * Internal contract that turns a log writer entry into text.
 */
namespace CommonComponents.Shared.Services.Internal.Logging.Formatters
{
	internal interface ILogFormatter
	{
		string Format( LogWriterEntry log );
	}
}
