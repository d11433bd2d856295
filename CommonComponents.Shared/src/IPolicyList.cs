/*
 * Writable policy list whose items can be added, set or removed by key, or cleared all at once.
 */
namespace CommonComponents.Shared
{
	public interface IPolicyList : IReadablePolicyList
	{
		void Add( object key, IPolicy item );
		void Set( object key, IPolicy item );
		void Remove( object key );
		void Clear();
	}
}
