/*
 * Typed read view of a policy list: lookups return TPolicyInterface instead of IPolicy,
 * enumeration yields key and policy pairs, and each lookup keeps its localOnly overload.
 */
using System.Collections.Generic;

namespace CommonComponents.Shared
{
	public interface IReadablePolicyList<TPolicyInterface> : IReadablePolicyList, IEnumerable<KeyValuePair<object, TPolicyInterface>>
		where TPolicyInterface : IPolicy
	{
		new TPolicyInterface Get( object key );
		new TPolicyInterface Get( object key, bool localOnly );
		new bool TryGet( object key, out TPolicyInterface item );
		new bool TryGet( object key, out TPolicyInterface item, bool localOnly );
	}
}
