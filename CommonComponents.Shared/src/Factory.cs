/*
 * Delegates that create an object, typed or untyped, either with no argument or from one data
 * argument.
 */
namespace CommonComponents.Shared
{
	public delegate T FactoryHandler<T>();

	public delegate object FactoryHandler();

	public delegate T ParameterizedFactoryHandler<T, TData>( TData data );

	public delegate object ParameterizedFactoryHandler( object data );
}
