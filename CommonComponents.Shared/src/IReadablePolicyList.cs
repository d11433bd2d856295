/*
 * Untyped read access to a policy list bound to one policy interface type: count, and containment
 * and lookup by key, each with an overload that takes localOnly.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
	public interface IReadablePolicyList : IEnumerable
	{
		Type PolicyInterfaceType { get; }
		int Count { get; }
		bool Contains( object key );
		bool Contains( object key, bool localOnly );
		IPolicy Get( object key );
		IPolicy Get( object key, bool localOnly );
		bool TryGet( object key, out IPolicy item );
		bool TryGet( object key, out IPolicy item, bool localOnly );
	}
}
