/*
 * Binds event names to strategy chains with a direction. It then applies a named event with a
 * policy container and an existing object, and returns an object as the result.
 */
namespace CommonComponents.Shared
{
	public interface IStrategyEventService
	{
		IPolicyContainer CreatePolicyContainer();
		void AddBind( string eventName, string chainName, ApplyDirection direction );
		void AddBind( EventBind eventBind );
		EventBind AcquireBind( string eventName, ApplyDirection direction );
		EventBind AcquireBind( string eventName, string chainName, ApplyDirection direction );
		EventBind GetBind( string eventName );
		bool TryGetBind( string eventName, out EventBind bind );
		object ApplyStrategyEvent( string eventName, IPolicyContainer policyContainer, object existing );
	}
}
