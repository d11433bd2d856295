/*
 * Typed policy list whose Add and Set take the policy interface type, hiding the overloads typed
 * as IPolicy.
 */
namespace CommonComponents.Shared
{
	public interface IPolicyList<TPolicyInterface> : IReadablePolicyList<TPolicyInterface>, IPolicyList
			where TPolicyInterface : IPolicy
	{
		new void Add( object key, TPolicyInterface item );
		new void Set( object key, TPolicyInterface item );
	}
}
