/*
 * Turns one value of type T into its string form.
 */
namespace CommonComponents.Shared.Services.Internal.Logging.Formatters
{
	public delegate string Formatter<T>( T instance );
}
