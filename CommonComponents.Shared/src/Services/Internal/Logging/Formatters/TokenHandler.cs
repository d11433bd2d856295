/*
 * Builds a formatter from a template at a given position; the index is passed by ref so that the
 * handler can move it past the text it consumed.
 */
namespace CommonComponents.Shared.Services.Internal.Logging.Formatters
{
	public delegate Formatter<T> TokenHandler<T>( string template, ref int currentIndex );
}
