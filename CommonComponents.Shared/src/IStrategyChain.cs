/*
 * Named list of strategies that also accepts strategy types, and builds a strategy array for a
 * given apply direction.
 */
using System;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
	public interface IStrategyChain : IList<IStrategy>
	{
		string Name { get; }
		void Add( Type strategyType );
		void Insert( int index, Type strategyType );
		IStrategy[] MakeStrategyList( ApplyDirection direction );
	}
}
