/*
 * Callback invoked with a strategy context.
 */
namespace CommonComponents.Shared
{
	public delegate void StrategyEventHandler( IStrategyContext context );
}
