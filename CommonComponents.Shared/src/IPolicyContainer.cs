/*
 * Containers of policy lists keyed by policy interface type. Acquire, Get and TryGet look up the
 * list for a type, Add inserts a whole list, and Remove drops the list for a type. Contains can be
 * limited to this container through localOnly. IPolicyContainer repeats these members as generic
 * overloads, so callers get strongly typed lists for one policy interface without casting.
 */
using System;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
	public interface IPolicyContainerBase : IEnumerable<KeyValuePair<Type, IPolicyList>>
	{
		IPolicyList Acquire( Type policyInterface );
		void Add( IPolicyList list );
		void Remove( Type policyInterface );
		bool Contains( Type policyInterface );
		bool Contains( Type policyInterface, bool localOnly );
		IPolicyList Get( Type policyInterface );
		bool TryGet( Type policyInterface, out IPolicyList list );
		void Clear();
		int Count { get; }
	}

	public interface IPolicyContainer : IPolicyContainerBase
	{
		IPolicyList<TPolicyInterface> Acquire<TPolicyInterface>() where TPolicyInterface : IPolicy;
		void Add<TPolicyInterface>( IPolicyList<TPolicyInterface> list ) where TPolicyInterface : IPolicy;
		void Remove<TPolicyInterface>();
		bool Contains<TPolicyInterface>() where TPolicyInterface : IPolicy;
		bool Contains<TPolicyInterface>( bool localOnly ) where TPolicyInterface : IPolicy;
		IPolicyList<TPolicyInterface> Get<TPolicyInterface>() where TPolicyInterface : IPolicy;
		bool TryGet<TPolicyInterface>( out IPolicyList<TPolicyInterface> list ) where TPolicyInterface : IPolicy;
	}
}
