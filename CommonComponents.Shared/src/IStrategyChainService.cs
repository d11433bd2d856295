/*
 * Manages named strategy chains. It creates policy containers and acquires, gets or tests chains
 * by name. It also applies a chain, passed in directly or named, in a direction against a context.
 */
namespace CommonComponents.Shared
{
	public interface IStrategyChainService
	{
		IPolicyContainer CreatePolicyContainer();
		IStrategyChain Acquire( string name );
		IStrategyChain Get( string name );
		bool TryGet( string name, out IStrategyChain chain );
		bool Contains( string name );
		void ApplyStrategyChain( IStrategyChain chain, ApplyDirection direction, IStrategyContext context );
		void ApplyStrategyChain( string name, ApplyDirection direction, IStrategyContext context );
	}
}
